// Stand-in for the host CMS (Sitefinity), which no registry serves: the dynamic content item and
// the model types and extensions the widget calls on it. Items live in memory in the
// DynamicModuleManager stand-in; one item serves as master and live copy at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telerik.Sitefinity.DynamicModules;
using Telerik.Sitefinity.DynamicModules.Model;
using Telerik.Sitefinity.GenericContent.Model;

namespace Telerik.Sitefinity.GenericContent.Model
{
    public enum ContentLifecycleStatus
    {
        Master = 0,
        Temp = 1,
        Live = 2
    }
}

namespace Telerik.Sitefinity.Model
{
    /// <summary>
    /// Anything that has an id and can be related to a dynamic item.
    /// </summary>
    public interface IDataItem
    {
        Guid Id { get; }
    }

    /// <summary>
    /// A localizable string; here it holds one value.
    /// </summary>
    public class Lstring
    {
        public Lstring(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString() => Value;

        public static implicit operator string(Lstring value) => value?.Value;

        public static implicit operator Lstring(string value) => value == null ? null : new Lstring(value);
    }

    public static class DataExtensions
    {
        /// <summary>
        /// Reads a field converted to T; a missing or empty field gives default(T).
        /// </summary>
        public static T GetValue<T>(this DynamicContent item, string fieldName)
        {
            object value;
            item.Fields.TryGetValue(fieldName, out value);
            return ConvertValue<T>(value);
        }

        public static void SetValue(this DynamicContent item, string fieldName, object value)
        {
            item.Fields[fieldName] = value is Lstring ? value.ToString() : value;
        }

        internal static T ConvertValue<T>(object value)
        {
            if (value is T same)
                return same;

            if (value == null || (value is string text && text.Length == 0 && typeof(T) != typeof(string)))
                return default(T);

            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target == typeof(Lstring))
                return (T)(object)new Lstring(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (target == typeof(Guid))
                return (T)(object)Guid.Parse(value.ToString());
            if (target == typeof(DateTime) && value is string date)
                return (T)(object)DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);

            return (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }

    public static class DynamicContentExtensions
    {
        /// <summary>
        /// The items of the given type whose parent is this item.
        /// </summary>
        public static IQueryable<DynamicContent> GetChildItems(this DynamicContent item, Type childType)
        {
            return DynamicModuleManager.GetManager().GetDataItems(childType).Where(x => x.SystemParentId == item.OriginalContentId);
        }
    }
}

namespace Telerik.Sitefinity.DynamicModules.Model
{
    using Telerik.Sitefinity.Model;

    /// <summary>
    /// An item of a dynamic module type. Each dynamic type is a distinct runtime subclass of this
    /// class (see TypeResolutionService).
    /// </summary>
    public class DynamicContent : IDataItem
    {
        public Guid Id { get; set; }

        public Guid OriginalContentId { get; set; }

        public Guid SystemParentId { get; set; }

        public bool Visible { get; set; } = true;

        public ContentLifecycleStatus Status { get; set; } = ContentLifecycleStatus.Live;

        public string UrlName { get; set; }

        public IDictionary<string, object> Fields { get; } = new Dictionary<string, object>();

        /// <summary>
        /// Related items by field name, as ids of dynamic items or library items.
        /// </summary>
        public IDictionary<string, List<Guid>> Relations { get; } = new Dictionary<string, List<Guid>>();
    }
}

namespace Telerik.Sitefinity.RelatedData
{
    using Telerik.Sitefinity.Model;

    public static class RelatedDataExtensions
    {
        public static IQueryable<T> GetRelatedItems<T>(this IDataItem item, string fieldName) where T : IDataItem
        {
            var content = item as DynamicContent;
            List<Guid> ids;
            if (content == null || !content.Relations.TryGetValue(fieldName, out ids))
                return Enumerable.Empty<T>().AsQueryable();

            var manager = DynamicModuleManager.GetManager();
            return ids.Select(id => manager.FindAny(id)).OfType<T>().ToList().AsQueryable();
        }

        public static void CreateRelation(this IDataItem item, IDataItem relatedItem, string fieldName)
        {
            var relations = ((DynamicContent)item).Relations;
            if (!relations.ContainsKey(fieldName))
                relations[fieldName] = new List<Guid>();
            relations[fieldName].Add(relatedItem.Id);
        }

        public static void DeleteRelations(this IDataItem item, string fieldName)
        {
            ((DynamicContent)item).Relations.Remove(fieldName);
        }
    }
}
