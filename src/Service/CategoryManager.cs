/*
 * Looks up categories through the category repository of an injected repository factory.
 * GetCategoryWithTitle returns the first entity that FindByTitle yields, or null when it yields
 * none. With duplicate titles, the repository's order decides which one is returned.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.LMS.Service.Interfaces;
using System.Linq;

namespace Zalrivel.Sitefinity.LMS.Service
{
    public class CategoryManager : ICategoryManager
    {
        private readonly IRepositoryFactory _repositoryFactory;

        public CategoryManager(IRepositoryFactory repositoryFactory)
        {
            _repositoryFactory = repositoryFactory;
        }

        public Category GetCategoryWithTitle(string title)
        {
            return _repositoryFactory.CategoryRepository.FindByTitle(title).FirstOrDefault();
        }
    }
}
