/*
 * Declares Item, an empty model class that ItemsViewModel keeps in its Items collection.
 */
namespace TalvaLio.Models
{
    public class Item
    {
    }
}
