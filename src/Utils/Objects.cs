// Zalrivel.Sitefinity.Utils: object helpers, exceptions and the string helper. Written from the
// widget's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zalrivel.Sitefinity.Utils.Objects.Interfaces;

namespace Zalrivel.Sitefinity.Utils.Objects
{
    /// <summary>
    /// Caches one instance per key for the lifetime of the container.
    /// </summary>
    public abstract class CachedInstanceContainer
    {
        private readonly Dictionary<string, object> _instances = new Dictionary<string, object>();

        protected T GetInstance<T>(string key) where T : new()
        {
            return GetInstance(key, () => new T());
        }

        protected T GetInstance<T>(string key, Func<T> create)
        {
            object instance;
            if (!_instances.TryGetValue(key, out instance))
            {
                instance = create();
                _instances[key] = instance;
            }
            return (T)instance;
        }
    }

    public class StringHelper : IStringHelper
    {
        /// <summary>
        /// The whole words of the text, without punctuation; none for null.
        /// </summary>
        public IEnumerable<string> GetWords(string text)
        {
            return Regex.Matches(text ?? "", @"\w+(?:'\w+)*").Cast<Match>().Select(x => x.Value);
        }
    }
}

namespace Zalrivel.Sitefinity.Utils.Objects.Interfaces
{
    public interface IStringHelper
    {
        IEnumerable<string> GetWords(string text);
    }
}

namespace Zalrivel.Sitefinity.Utils.Exceptions
{
    /// <summary>
    /// A broken business rule, whose message is meant for the user.
    /// </summary>
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message)
        {
        }
    }
}
