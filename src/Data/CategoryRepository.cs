using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using Telerik.Sitefinity.GenericContent.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    /// <summary>
    /// Repository for the LMS category dynamic type.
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

        /// <summary>
        /// Returns the live, visible categories whose title equals the given title; the titles are
        /// compared on the built entities, and no match gives an empty list, never null.
        /// </summary>
        public IList<Category> FindByTitle(string title)
        {
            var content = Data.Where(x => x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.CategoryFactory.BuildList(content)
                .Where(x => x.Title == title)
                .ToList();
        }

        #endregion
    }
}
