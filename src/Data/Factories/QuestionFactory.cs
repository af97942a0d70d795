/*
 * Fills a Question's fields from a Sitefinity dynamic content item, reading each field by its
 * name. Summary and FreeTextAnswer are read as localized strings.
 */
using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;


namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
	public class QuestionFactory : EntityFactory<Question>, IQuestionFactory
	{
		protected override void LoadFields(Question entity, IDynamicContentWrapper content)
		{
			entity.Summary = content.GetValue<Telerik.Sitefinity.Model.Lstring>("Summary");
			entity.FreeTextAnswer = content.GetValue<Telerik.Sitefinity.Model.Lstring>("FreeTextAnswer");
			// Order is read as a decimal, and Convert.ToInt32 rounds halves to even, so 2.5
			// becomes 2 and 3.5 becomes 4.
			entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
			entity.IsMultipleChoice = content.GetValue<bool>("IsMultipleChoice");
			entity.Points = content.GetValue<decimal>("Points");
		}
	}
}
