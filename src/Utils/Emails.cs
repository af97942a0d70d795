// Zalrivel.Sitefinity.Utils: embedded resources and templated e-mails. Written from the widget's
// calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Zalrivel.Sitefinity.Utils.Emails;
using Zalrivel.Sitefinity.Utils.Emails.Interfaces;
using Zalrivel.Sitefinity.Utils.Files.Interfaces;

namespace Zalrivel.Sitefinity.Utils.Files
{
    /// <summary>
    /// A manifest resource of an assembly, named in full.
    /// </summary>
    public class EmbeddedResource : IEmbeddedResource
    {
        private readonly Assembly _assembly;

        public EmbeddedResource(Assembly assembly, string resourceName)
        {
            _assembly = assembly;
            ResourceName = resourceName;
        }

        public string ResourceName { get; }

        public string ReadText()
        {
            using (var stream = _assembly.GetManifestResourceStream(ResourceName))
            {
                if (stream == null)
                    throw new FileNotFoundException("No embedded resource " + ResourceName + " in " + _assembly.FullName);
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}

namespace Zalrivel.Sitefinity.Utils.Files.Interfaces
{
    public interface IEmbeddedResource
    {
        string ResourceName { get; }

        string ReadText();
    }
}

namespace Zalrivel.Sitefinity.Utils.Emails
{
    public class EmbeddedTemplateEmailArgs
    {
        public IEmbeddedResource Template { get; set; }

        public string Subject { get; set; }

        /// <summary>
        /// An entry may hold several addresses separated by commas.
        /// </summary>
        public IList<string> ToAddresses { get; } = new List<string>();
    }

    public class EmbeddedTemplateEmail : IEmbeddedTemplateEmail
    {
        public void SendTemplateEmail(EmbeddedTemplateEmailArgs args, object model)
        {
            throw new NotSupportedException("Rendering e-mail templates is not written yet.");
        }
    }
}

namespace Zalrivel.Sitefinity.Utils.Emails.Interfaces
{
    public interface IEmbeddedTemplateEmail
    {
        /// <summary>
        /// Renders the template with the model and sends it to the addresses.
        /// </summary>
        void SendTemplateEmail(EmbeddedTemplateEmailArgs args, object model);
    }
}
