/*
 * A course subsection for one user with content, order, and whether and when it was completed.
 */
using System;
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class CourseUserSubsection : Entity
	{
		public string Content { get; set; }
		public bool Completed { get; set; }
		public int Order { get; set; }
		public DateTime? CompletedOn { get; set; }
	}
}
