// Zalrivel.Sitefinity.Utils: PDF forms. Written from the widget's calls, with PDFsharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Zalrivel.Sitefinity.Utils.Pdf.Interfaces;

namespace Zalrivel.Sitefinity.Utils.Pdf
{
    /// <summary>
    /// Works on the form's dictionaries directly: PDFsharp's typed field classes create fonts
    /// when they are built, which needs font files that a server may not have.
    /// </summary>
    public class FormFiller : IFormFiller
    {
        public MemoryStream FillForm(Stream pdf, IDictionary<string, string> fields)
        {
            if (pdf == null) throw new ArgumentNullException(nameof(pdf));
            if (fields == null) throw new ArgumentNullException(nameof(fields));

            // PDFsharp needs a seekable stream; a copy also leaves the caller's stream alone.
            var source = new MemoryStream();
            pdf.CopyTo(source);
            source.Position = 0;

            using (var document = PdfReader.Open(source, PdfDocumentOpenMode.Modify))
            {
                var form = document.Internals.Catalog.Elements.GetDictionary("/AcroForm");
                var formFields = form?.Elements.GetArray("/Fields");
                if (formFields != null)
                {
                    Fill(formFields, null, fields);
                    // Viewers draw the fields from their values (old appearances are removed).
                    form.Elements.SetBoolean("/NeedAppearances", true);
                }
                var result = new MemoryStream();
                document.Save(result, false);
                result.Position = 0;
                return result;
            }
        }

        /// <summary>
        /// Sets the fields whose full names ("parent.child") are keys; other keys are ignored.
        /// </summary>
        private static void Fill(PdfArray array, string parentName, IDictionary<string, string> values)
        {
            for (int i = 0; i < array.Elements.Count; i++)
            {
                var field = array.Elements.GetDictionary(i);
                var part = field?.Elements.GetString("/T");
                if (string.IsNullOrEmpty(part)) continue; // a widget of its parent, not a field
                var name = parentName == null ? part : parentName + "." + part;
                var kids = field.Elements.GetArray("/Kids");
                if (values.TryGetValue(name, out var value))
                {
                    value = value ?? "";
                    var encoding = value.Any(c => c > 126) ? PdfStringEncoding.Unicode : PdfStringEncoding.PDFDocEncoding;
                    field.Elements["/V"] = new PdfString(value, encoding);
                    field.Elements.Remove("/AP");
                    for (int k = 0; kids != null && k < kids.Elements.Count; k++)
                    {
                        kids.Elements.GetDictionary(k)?.Elements.Remove("/AP");
                    }
                }
                if (kids != null) Fill(kids, name, values);
            }
        }
    }
}

namespace Zalrivel.Sitefinity.Utils.Pdf.Interfaces
{
    public interface IFormFiller
    {
        /// <summary>
        /// Fills the form fields named by the keys and returns the filled PDF as a new stream.
        /// </summary>
        MemoryStream FillForm(Stream pdf, IDictionary<string, string> fields);
    }
}
