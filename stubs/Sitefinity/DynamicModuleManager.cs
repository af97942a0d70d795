// Stand-in for the host CMS (Sitefinity), which no registry serves: the dynamic module manager,
// kept in memory and loaded from a content file (JSON) that the setting HostStandIn.ContentFile
// (or the environment variable HOST_STANDIN_CONTENT_FILE) names, and the resolution of dynamic
// type names to runtime types. Changes apply at once and last as long as the process;
// SaveChanges has nothing left to write.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Web;
using Newtonsoft.Json.Linq;
using Telerik.Sitefinity.DynamicModules.Model;
using Telerik.Sitefinity.Libraries.Model;
using Telerik.Sitefinity.Model;
using Telerik.Sitefinity.Security.Model;
using Telerik.Sitefinity.Utilities.TypeConverters;

namespace Telerik.Sitefinity.DynamicModules
{
    public class DynamicModuleManager
    {
        public const string ContentFileSetting = "HostStandIn.ContentFile";

        private static readonly object Sync = new object();
        private static DynamicModuleManager _manager;

        private readonly List<DynamicContent> _items = new List<DynamicContent>();
        private readonly List<MediaContent> _media = new List<MediaContent>();

        internal List<User> Users { get; } = new List<User>();

        internal List<SitefinityProfile> Profiles { get; } = new List<SitefinityProfile>();

        /// <summary>
        /// Set by the security scope of the caller; the stand-in keeps no permissions to check.
        /// </summary>
        public bool SuppressSecurityChecks { get; set; }

        /// <summary>
        /// The one manager of the process, loaded on first use from the content file that the
        /// environment variable or else the setting names (relative to the application folder).
        /// </summary>
        public static DynamicModuleManager GetManager()
        {
            lock (Sync)
            {
                if (_manager == null)
                {
                    var path = Environment.GetEnvironmentVariable("HOST_STANDIN_CONTENT_FILE") ?? ConfigurationManager.AppSettings[ContentFileSetting];
                    if (string.IsNullOrEmpty(path))
                        throw new ConfigurationErrorsException("The setting " + ContentFileSetting + " names no content file.");
                    LoadContent(Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, path));
                }
                return _manager;
            }
        }

        /// <summary>
        /// Replaces all content with the content of the given file.
        /// </summary>
        public static void LoadContent(string path)
        {
            var manager = new DynamicModuleManager();
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            var root = JObject.Parse(File.ReadAllText(path));
            var typeNamespace = (string)root["typeNamespace"];

            foreach (JObject media in root["media"] ?? new JArray())
            {
                var item = (string)media["kind"] == "Image" ? (MediaContent)new Image() : new Document();
                item.Id = (Guid)media["id"];
                item.Title = (string)media["title"];
                item.FilePath = media["file"] == null ? null : Path.Combine(folder, (string)media["file"]);
                item.Url = (string)media["url"];
                manager._media.Add(item);
            }

            foreach (JObject user in root["users"] ?? new JArray())
            {
                var id = (Guid)user["id"];
                manager.Users.Add(new User { Id = id, UserName = (string)user["userName"], Email = (string)user["email"] });
                manager.Profiles.Add(new SitefinityProfile { UserId = id, FirstName = (string)user["firstName"], LastName = (string)user["lastName"] });
            }

            foreach (JObject entry in root["items"] ?? new JArray())
            {
                var typeName = (string)entry["type"];
                var type = TypeResolutionService.ResolveType(typeName.Contains('.') ? typeName : typeNamespace + "." + typeName, true);
                var item = manager.CreateDataItem(type, (Guid)entry["id"]);
                item.SystemParentId = (Guid?)entry["parentId"] ?? Guid.Empty;
                item.UrlName = (string)entry["urlName"] ?? item.Id.ToString("N");
                item.SetValue("Title", (string)entry["title"]);
                foreach (var field in (JObject)entry["fields"] ?? new JObject())
                    item.SetValue(field.Key, field.Value is JValue value ? value.Value : field.Value.ToString());
                foreach (var related in (JObject)entry["related"] ?? new JObject())
                    item.Relations[related.Key] = related.Value.Select(x => (Guid)x).ToList();
            }

            lock (Sync)
            {
                _manager = manager;
            }
        }

        /// <summary>
        /// Every item of the type (a snapshot, safe to query while others write).
        /// </summary>
        public IQueryable<DynamicContent> GetDataItems(Type type)
        {
            lock (_items)
            {
                return _items.Where(x => x.GetType() == type).ToList().AsQueryable();
            }
        }

        /// <summary>
        /// The item with the given id, or null.
        /// </summary>
        public DynamicContent GetDataItem(Type type, Guid id)
        {
            lock (_items)
            {
                return _items.FirstOrDefault(x => x.GetType() == type && (x.Id == id || x.OriginalContentId == id));
            }
        }

        /// <summary>
        /// Creates an item of the type with a new id; it is visible and live at once.
        /// </summary>
        public DynamicContent CreateDataItem(Type type)
        {
            return CreateDataItem(type, Guid.NewGuid());
        }

        private DynamicContent CreateDataItem(Type type, Guid id)
        {
            var item = (DynamicContent)Activator.CreateInstance(type);
            item.Id = id;
            item.OriginalContentId = id;
            lock (_items)
            {
                _items.Add(item);
            }
            return item;
        }

        /// <summary>
        /// Makes the item live; master and live copy are one item here.
        /// </summary>
        public void Publish(DynamicContent item)
        {
            item.Status = Telerik.Sitefinity.GenericContent.Model.ContentLifecycleStatus.Live;
            item.Visible = true;
        }

        public void SaveChanges()
        {
        }

        /// <summary>
        /// A dynamic item or a library item with the given id, or null.
        /// </summary>
        internal IDataItem FindAny(Guid id)
        {
            lock (_items)
            {
                return (IDataItem)_items.FirstOrDefault(x => x.Id == id) ?? _media.FirstOrDefault(x => x.Id == id);
            }
        }
    }
}

namespace Telerik.Sitefinity.Utilities.TypeConverters
{
    /// <summary>
    /// Resolves type names. A dynamic type name (under Telerik.Sitefinity.DynamicTypes.Model)
    /// gets its own runtime subclass of DynamicContent, made once per name.
    /// </summary>
    public static class TypeResolutionService
    {
        public const string DynamicTypesNamespace = "Telerik.Sitefinity.DynamicTypes.Model.";

        private static readonly Dictionary<string, Type> DynamicTypes = new Dictionary<string, Type>();
        private static ModuleBuilder _module;

        public static Type ResolveType(string typeName, bool throwOnError)
        {
            if (typeName != null && typeName.StartsWith(DynamicTypesNamespace, StringComparison.Ordinal))
            {
                lock (DynamicTypes)
                {
                    Type type;
                    if (!DynamicTypes.TryGetValue(typeName, out type))
                    {
                        if (_module == null)
                            _module = AppDomain.CurrentDomain
                                .DefineDynamicAssembly(new AssemblyName("Telerik.Sitefinity.DynamicTypes"), AssemblyBuilderAccess.Run)
                                .DefineDynamicModule("Telerik.Sitefinity.DynamicTypes");
                        type = _module.DefineType(typeName, TypeAttributes.Public | TypeAttributes.Class, typeof(DynamicContent)).CreateType();
                        DynamicTypes[typeName] = type;
                    }
                    return type;
                }
            }

            var found = Type.GetType(typeName, false)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetType(typeName, false)).FirstOrDefault(x => x != null);
            if (found == null && throwOnError)
                throw new TypeLoadException("Could not resolve the type " + typeName);
            return found;
        }
    }
}
