/*
 * A practice test choice as shown to one user, recording correctness, selection and order.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class CourseUserPracticeTestChoice : Entity
	{
		public bool IsCorrect { get; set; }
		public bool Selected { get; set; }
		public int Order { get; set; }
	}
}
