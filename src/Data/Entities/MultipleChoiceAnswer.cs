/*
 * A multiple choice answer template holding whether it is correct and its order.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class MultipleChoiceAnswer : Entity
	{
		public bool IsCorrect { get; set; }
		public int Order { get; set; }
	}
}
