// Zalrivel.Sitefinity.Utils: PDF forms. Written from the widget's calls.
using System;
using System.Collections.Generic;
using System.IO;
using Zalrivel.Sitefinity.Utils.Pdf.Interfaces;

namespace Zalrivel.Sitefinity.Utils.Pdf
{
    public class FormFiller : IFormFiller
    {
        public MemoryStream FillForm(Stream pdf, IDictionary<string, string> fields)
        {
            throw new NotSupportedException("Filling PDF forms is not written yet.");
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
