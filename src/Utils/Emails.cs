// Zalrivel.Sitefinity.Utils: embedded resources and templated e-mails. Written from the widget's
// calls.
using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Configuration;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using System.Web.Razor;
using Microsoft.CSharp;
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

    /// <summary>
    /// Renders an embedded Razor template with the model as <c>Model</c> (dynamic) and sends it as
    /// an HTML mail with the application's <c>system.net/mailSettings</c>.
    /// </summary>
    public class EmbeddedTemplateEmail : IEmbeddedTemplateEmail
    {
        private static readonly ConcurrentDictionary<string, Type> Compiled = new ConcurrentDictionary<string, Type>();

        public void SendTemplateEmail(EmbeddedTemplateEmailArgs args, object model)
        {
            if (args == null)
                throw new ArgumentNullException(nameof(args));

            var body = Render(args.Template, model);
            var smtp = ConfigurationManager.GetSection("system.net/mailSettings/smtp") as SmtpSection;
            using (var message = new MailMessage { Subject = args.Subject, Body = body, IsBodyHtml = true })
            using (var client = new SmtpClient())
            {
                foreach (var entry in args.ToAddresses.Where(x => !string.IsNullOrWhiteSpace(x)))
                    message.To.Add(entry);
                if (!string.IsNullOrEmpty(smtp?.From))
                    message.From = new MailAddress(smtp.From);
                // Set from the section again, as Mono's client reads neither; a relative folder is the
                // application's (BaseDirectory: the site's folder under ASP.NET).
                if (smtp != null && smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                {
                    var pickup = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation ?? "";
                    client.DeliveryMethod = smtp.DeliveryMethod;
                    client.PickupDirectoryLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pickup);
                }
                client.Send(message);
            }
        }

        /// <summary>
        /// The template's text rendered with the model; templates are compiled once per resource.
        /// </summary>
        public static string Render(IEmbeddedResource template, object model)
        {
            var type = Compiled.GetOrAdd(template.ResourceName, name => Compile(template.ReadText(), name));
            var page = (EmailTemplateBase)Activator.CreateInstance(type);
            page.Model = model;
            page.Execute();
            return page.ToString();
        }

        private static Type Compile(string text, string name)
        {
            var host = new RazorEngineHost(new CSharpRazorCodeLanguage())
            {
                DefaultBaseClass = typeof(EmailTemplateBase).FullName,
                DefaultNamespace = "Zalrivel.Sitefinity.Utils.Emails.Templates",
                DefaultClassName = "Template",
            };
            host.NamespaceImports.Add("System");
            GeneratorResults generated;
            using (var reader = new StringReader(text))
                generated = new RazorTemplateEngine(host).GenerateCode(reader);
            if (!generated.Success)
                throw new InvalidOperationException("Template " + name + ": " + string.Join("; ", generated.ParserErrors.Select(x => x.Location + " " + x.Message)));

            var parameters = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "Microsoft.CSharp.dll", "System.Web.dll", typeof(EmbeddedTemplateEmail).Assembly.Location }) { GenerateInMemory = true };
            using (var provider = new CSharpCodeProvider())
            {
                var results = provider.CompileAssemblyFromDom(parameters, generated.GeneratedCode);
                if (results.Errors.HasErrors)
                    throw new InvalidOperationException("Template " + name + ": " + string.Join("; ", results.Errors.Cast<CompilerError>().Where(x => !x.IsWarning).Select(x => x.Line + ": " + x.ErrorText)));
                return results.CompiledAssembly.GetType(host.DefaultNamespace + "." + host.DefaultClassName);
            }
        }
    }

    /// <summary>
    /// Base class of the compiled templates: the members the Razor generated code calls.
    /// </summary>
    public abstract class EmailTemplateBase
    {
        private readonly StringBuilder _output = new StringBuilder();

        public dynamic Model { get; set; }

        public abstract void Execute();

        public void WriteLiteral(string text) => _output.Append(text);

        /// <summary>
        /// Writes a value HTML-encoded (WebUtility: System.Web's encoder makes Mono swap in the web
        /// configuration, which hides an application's App.config outside a site).
        /// </summary>
        public void Write(object value) => _output.Append(WebUtility.HtmlEncode(Convert.ToString(value, CultureInfo.CurrentCulture)));

        /// <summary>
        /// Writes an attribute from its parts, each a Tuple.Create(Tuple.Create(prefix, offset),
        /// Tuple.Create(value, offset), isLiteral); an attribute of one null or false value is left out.
        /// </summary>
        public void WriteAttribute(string name, Tuple<string, int> prefix, Tuple<string, int> suffix, params object[] values)
        {
            var parts = values.Cast<dynamic>().Select(x => new { Prefix = (string)x.Item1.Item1, Value = (object)x.Item2.Item1, Literal = (bool)x.Item3 }).ToList();
            if (parts.Count == 1 && (parts[0].Value == null || false.Equals(parts[0].Value)))
                return;
            _output.Append(prefix.Item1);
            foreach (var part in parts.Where(x => x.Value != null))
            {
                _output.Append(part.Prefix);
                if (part.Literal)
                    _output.Append(part.Value);
                else
                    Write(true.Equals(part.Value) ? name : part.Value);
            }
            _output.Append(suffix.Item1);
        }

        public override string ToString() => _output.ToString();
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
