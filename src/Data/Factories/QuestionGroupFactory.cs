using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;


namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
	/// <summary>
	/// Maps a dynamic content item onto QuestionGroup's own fields.
	/// </summary>
	public class QuestionGroupFactory : EntityFactory<QuestionGroup>, IQuestionGroupFactory
	{
		/// <summary>
		/// Loads the fields specific to QuestionGroup from the dynamic content wrapper into the model.
		/// </summary>
		/// <param name="entity">The entity containing the values that need to be loaded.</param>
		/// <param name="content">The dynamic content entity loaded from Sitefinity.</param>
		protected override void LoadFields(QuestionGroup entity, IDynamicContentWrapper content)
		{
			entity.Content = content.GetValue<Telerik.Sitefinity.Model.Lstring>("Content");
			// Read as nullable, so an empty field stays null and is not forced to 0.
			decimal? numberOfQuestionsToUse = content.GetValue<decimal?>("NumberOfQuestionsToUse");
			// Non-null values round half to even, e.g. 4.5 becomes 4 and 5.5 becomes 6.
			// Out-of-range values throw OverflowException.
			entity.NumberOfQuestionsToUse = numberOfQuestionsToUse != null 
				? (int?)Convert.ToInt32(numberOfQuestionsToUse.Value) 
				: null;
			entity.RandomOrder = content.GetValue<bool>("RandomOrder");
			entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
		}
	}
}
