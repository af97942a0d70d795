using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;


namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
	/// <summary>
	/// Maps a dynamic content item onto CourseUser's own fields.
	/// </summary>
	public class CourseUserFactory : EntityFactory<CourseUser>, ICourseUserFactory
	{
		/// <summary>
		/// Loads the fields specific to CourseUser from the dynamic content wrapper into the model.
		/// </summary>
		/// <param name="entity">The entity containing the values that need to be loaded.</param>
		/// <param name="content">The dynamic content entity loaded from Sitefinity.</param>
		protected override void LoadFields(CourseUser entity, IDynamicContentWrapper content)
		{
			entity.CertificationDate = content.GetValue<DateTime?>("CertificationDate");
			entity.CourseEnded = content.GetValue<DateTime?>("CourseEnded");
			// CourseStarted is read as non-nullable, unlike the other dates, which stay null when
			// empty.
			entity.CourseStarted = content.GetValue<DateTime>("CourseStarted");
			entity.Passed = content.GetValue<bool>("Passed");
			// An empty PassScore becomes 0, because the entity property is non-nullable.
			entity.PassScore = content.GetValue<decimal?>("PassScore") ?? default(decimal);
			entity.PointsAchieved = content.GetValue<decimal?>("PointsAchieved");
			entity.TestCompleted = content.GetValue<DateTime?>("TestCompleted");
			entity.TestStarted = content.GetValue<DateTime?>("TestStarted");
			// UserId links the record to the Sitefinity user it belongs to.
			entity.UserId = content.GetValue<Guid>("UserId");
		}
	}
}
