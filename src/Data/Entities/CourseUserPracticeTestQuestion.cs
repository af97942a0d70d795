/*
 * A practice test question for one user that holds only its display order.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class CourseUserPracticeTestQuestion : Entity
	{
		public int Order { get; set; }
	}
}
