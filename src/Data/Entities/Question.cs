/*
 * A test question with its summary, free-text answer, order, multiple choice flag and points
 * value.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class Question : Entity
	{
		public string Summary { get; set; }
		public string FreeTextAnswer { get; set; }
		public int Order { get; set; }
		public bool IsMultipleChoice { get; set; }
		public decimal Points { get; set; }
	}
}
