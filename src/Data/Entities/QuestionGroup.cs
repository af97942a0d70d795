/*
 * A question group with content, order, an optional question count and a random order flag.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class QuestionGroup : Entity
	{
		public string Content { get; set; }
		public int? NumberOfQuestionsToUse { get; set; }
		public bool RandomOrder { get; set; }
		public int Order { get; set; }
	}
}
