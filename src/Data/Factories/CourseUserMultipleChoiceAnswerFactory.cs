using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;


namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
	/// <summary>
	/// Maps a dynamic content item onto CourseUserMultipleChoiceAnswer's own fields.
	/// </summary>
	public class CourseUserMultipleChoiceAnswerFactory : EntityFactory<CourseUserMultipleChoiceAnswer>, ICourseUserMultipleChoiceAnswerFactory
	{
		/// <summary>
		/// Loads the fields specific to CourseUserMultipleChoiceAnswer from the dynamic content wrapper into the model.
		/// </summary>
		/// <param name="entity">The entity containing the values that need to be loaded.</param>
		/// <param name="content">The dynamic content entity loaded from Sitefinity.</param>
		protected override void LoadFields(CourseUserMultipleChoiceAnswer entity, IDynamicContentWrapper content)
		{
			entity.IsCorrect = content.GetValue<bool>("IsCorrect");
			// The decimal Order is rounded half to even, so 1.5 becomes 2. Out-of-range values
			// throw OverflowException.
			entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
			entity.Selected = content.GetValue<bool>("Selected");
		}
	}
}
