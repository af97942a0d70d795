using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;


namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
	/// <summary>
	/// Maps a dynamic content item onto CourseUserContentPage's own fields.
	/// </summary>
	public class CourseUserContentPageFactory : EntityFactory<CourseUserContentPage>, ICourseUserContentPageFactory
	{
		/// <summary>
		/// Loads the fields specific to CourseUserContentPage from the dynamic content wrapper into the model.
		/// </summary>
		/// <param name="entity">The entity containing the values that need to be loaded.</param>
		/// <param name="content">The dynamic content entity loaded from Sitefinity.</param>
		protected override void LoadFields(CourseUserContentPage entity, IDynamicContentWrapper content)
		{
			entity.Content = content.GetValue<Telerik.Sitefinity.Model.Lstring>("Content");
			entity.Completed = content.GetValue<bool>("Completed");
			entity.CompletedOn = content.GetValue<DateTime?>("CompletedOn");
			// Order is stored as a decimal. Convert.ToInt32 rounds half to even, so 2.5 becomes 2
			// and 3.5 becomes 4. Values outside int range throw OverflowException.
			entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
		}
	}
}
