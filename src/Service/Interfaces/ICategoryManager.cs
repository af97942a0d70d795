/*
 * Declares a lookup of a single Category by its title.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Service.Interfaces
{
    public interface ICategoryManager
    {
        Category GetCategoryWithTitle(string title);
    }
}
