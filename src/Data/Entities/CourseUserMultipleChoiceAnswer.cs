/*
 * A multiple choice answer as shown to one user, recording correctness, order and selection.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class CourseUserMultipleChoiceAnswer : Entity
	{
		public bool IsCorrect { get; set; }
		public int Order { get; set; }
		public bool Selected { get; set; }
	}
}
