using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;

namespace Zalrivel.Sitefinity.LMS.Data
{
    /// <summary>
    /// Repository for the LMS category dynamic type; only the content type is specialised here, all
    /// querying comes from the base repository.
    /// </summary>
    public class CategoryRepository : Repository<Category>, ICategoryRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CategoryRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper dynamicModuleManager, IFactoryContainer factories)
            : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        #region Implementation of Repository<Category>

        /// <summary>
        /// Resolved through the shared content type container so every repository agrees on the
        /// same CLR type instance.
        /// </summary>
        public override Type Type
        {
            get { return _contentTypes.CategoryType; }
        }

        #endregion
    }
}
