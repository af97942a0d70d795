// Zalrivel.Sitefinity.Utils, data part: the maker's own library over the host's dynamic content
// (entity base, repository and entity-factory bases, the dynamic-module and dynamic-content
// wrappers, the security scope). Written from the widget's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.Sitefinity.DynamicModules;
using Telerik.Sitefinity.DynamicModules.Model;
using Telerik.Sitefinity.Model;
using Telerik.Sitefinity.RelatedData;
using Zalrivel.Sitefinity.Utils.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.Utils.Data.Entities
{
    /// <summary>
    /// Base of every entity. MasterId is the id of the master item.
    /// </summary>
    public abstract class Entity
    {
        public Guid Id { get; set; }

        public Guid MasterId { get; set; }

        public string Title { get; set; }

        public string UrlName { get; set; }
    }
}

namespace Zalrivel.Sitefinity.Utils.Data.Interfaces
{
    public interface IEntityFactory<T> where T : Entity
    {
        /// <summary>
        /// One entity per item, in the items' order; empty, never null.
        /// </summary>
        IList<T> BuildList(IEnumerable<DynamicContent> items);
    }

    public interface IDynamicModuleManagerWrapper
    {
        /// <summary>
        /// The master item with the id, or null.
        /// </summary>
        IDynamicContentWrapper GetWrappedDataItem(Type type, Guid masterId);

        IDynamicContentWrapper CreateWrappedDataItem(Type type);

        IQueryable<DynamicContent> GetDataItems(Type type);

        /// <summary>
        /// The master of the item with the id; null when there is none and returnNullIfMissing is set.
        /// </summary>
        IDynamicContentWrapper GetDataItemMaster(Type type, Guid id, bool returnNullIfMissing);

        void Publish(IDynamicContentWrapper item);

        void SaveChanges();

        bool SuppressSecurityChecks { get; set; }
    }

    public interface IDynamicContentWrapper
    {
        Guid Id { get; }

        string UrlName { get; set; }

        T GetValue<T>(string fieldName);

        void SetValue(string fieldName, object value);

        void AddChildItem(IDynamicContentWrapper child);

        IQueryable<T> GetRelatedItems<T>(string fieldName) where T : IDataItem;

        void CreateRelation(IDataItem relatedItem, string fieldName);

        void DeleteRelations(string fieldName);

        DynamicContent Item { get; }
    }
}

namespace Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces
{
    public interface IRepository<T> where T : Entity
    {
        Type Type { get; }
    }
}

namespace Zalrivel.Sitefinity.Utils.Data.Repositories
{
    public abstract class Repository<T> : IRepository<T> where T : Entity
    {
        protected Repository(IDynamicModuleManagerWrapper dynamicModuleManager)
        {
            DynamicModuleManager = dynamicModuleManager ?? throw new ArgumentNullException(nameof(dynamicModuleManager));
        }

        public abstract Type Type { get; }

        /// <summary>
        /// Every item of Type, in every lifecycle status; callers filter live, visible items.
        /// </summary>
        protected IQueryable<DynamicContent> Data => DynamicModuleManager.GetDataItems(Type);

        protected IDynamicModuleManagerWrapper DynamicModuleManager { get; }

        /// <summary>
        /// Publishes the master; the change is committed by SaveChanges.
        /// </summary>
        protected void Publish(IDynamicContentWrapper item)
        {
            DynamicModuleManager.Publish(item);
        }
    }
}

namespace Zalrivel.Sitefinity.Utils.Data
{
    public abstract class EntityFactory<T> : IEntityFactory<T> where T : Entity, new()
    {
        public IList<T> BuildList(IEnumerable<DynamicContent> items)
        {
            var list = new List<T>();
            foreach (var item in items)
            {
                var content = new DynamicContentWrapper(item);
                var entity = new T
                {
                    Id = item.Id,
                    MasterId = item.OriginalContentId == Guid.Empty ? item.Id : item.OriginalContentId,
                    Title = content.GetValue<Lstring>("Title"),
                    UrlName = item.UrlName
                };
                LoadFields(entity, content);
                list.Add(entity);
            }
            return list;
        }

        protected abstract void LoadFields(T entity, IDynamicContentWrapper content);
    }

    /// <summary>
    /// Lifts the security checks of the module manager until disposed, then restores them.
    /// </summary>
    public class NoSecurityScope : IDisposable
    {
        private readonly IDynamicModuleManagerWrapper _manager;
        private readonly bool _previous;

        public NoSecurityScope(IDynamicModuleManagerWrapper manager)
        {
            _manager = manager;
            _previous = manager.SuppressSecurityChecks;
            manager.SuppressSecurityChecks = true;
        }

        public void Dispose()
        {
            _manager.SuppressSecurityChecks = _previous;
        }
    }

    public class DynamicModuleManagerWrapper : IDynamicModuleManagerWrapper
    {
        private static DynamicModuleManager Manager => DynamicModuleManager.GetManager();

        public IDynamicContentWrapper GetWrappedDataItem(Type type, Guid masterId)
        {
            var item = masterId == Guid.Empty ? null : Manager.GetDataItem(type, masterId);
            return item == null ? null : new DynamicContentWrapper(item);
        }

        public IDynamicContentWrapper CreateWrappedDataItem(Type type)
        {
            return new DynamicContentWrapper(Manager.CreateDataItem(type));
        }

        public IQueryable<DynamicContent> GetDataItems(Type type)
        {
            return Manager.GetDataItems(type);
        }

        public IDynamicContentWrapper GetDataItemMaster(Type type, Guid id, bool returnNullIfMissing)
        {
            var item = GetWrappedDataItem(type, id);
            if (item == null && !returnNullIfMissing)
                throw new ArgumentException("No item of type " + type.FullName + " with id " + id);
            return item;
        }

        /// <summary>
        /// Makes the item live, giving it a unique URL name from its title when it has none.
        /// </summary>
        public void Publish(IDynamicContentWrapper item)
        {
            if (string.IsNullOrEmpty(item.UrlName))
            {
                var title = item.GetValue<Lstring>("Title")?.Value ?? "";
                item.UrlName = Regex.Replace(title.ToLowerInvariant(), "[^a-z0-9]+", "-").Trim('-') + "-" + item.Id.ToString("N");
            }
            Manager.Publish(item.Item);
        }

        public void SaveChanges()
        {
            Manager.SaveChanges();
        }

        public bool SuppressSecurityChecks
        {
            get => Manager.SuppressSecurityChecks;
            set => Manager.SuppressSecurityChecks = value;
        }
    }

    public class DynamicContentWrapper : IDynamicContentWrapper
    {
        public DynamicContentWrapper(DynamicContent item)
        {
            Item = item;
        }

        public DynamicContent Item { get; }

        public Guid Id => Item.Id;

        public string UrlName
        {
            get => Item.UrlName;
            set => Item.UrlName = value;
        }

        public T GetValue<T>(string fieldName) => Item.GetValue<T>(fieldName);

        public void SetValue(string fieldName, object value) => Item.SetValue(fieldName, value);

        /// <summary>
        /// Makes this item the parent of the child, by master id.
        /// </summary>
        public void AddChildItem(IDynamicContentWrapper child)
        {
            child.Item.SystemParentId = Item.OriginalContentId;
        }

        public IQueryable<T> GetRelatedItems<T>(string fieldName) where T : IDataItem => Item.GetRelatedItems<T>(fieldName);

        public void CreateRelation(IDataItem relatedItem, string fieldName) => Item.CreateRelation(relatedItem, fieldName);

        public void DeleteRelations(string fieldName) => Item.DeleteRelations(fieldName);
    }
}
