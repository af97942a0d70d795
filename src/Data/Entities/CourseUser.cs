/*
 * One user's record for a course: start and end times, test start and completion, points, pass
 * result and its own PassScore.
 */
using System;
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class CourseUser : Entity
	{
		public DateTime CourseStarted { get; set; }
		public DateTime? CourseEnded { get; set; }
		public decimal? PointsAchieved { get; set; }
		public DateTime? CertificationDate { get; set; }
		public DateTime? TestStarted { get; set; }
		/// <summary>
		/// CourseUserFactory stores 0 here when the content has no PassScore.
		/// </summary>
		public decimal PassScore { get; set; }
		public bool Passed { get; set; }
		public DateTime? TestCompleted { get; set; }
		public Guid UserId { get; set; }
	}
}
