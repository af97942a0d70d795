/*
 * A practice test group for one user, with its group content and display order.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class CourseUserPracticeTestGroup : Entity
	{
		public string GroupContent { get; set; }
		public int Order { get; set; }
	}
}
