/*
 * A practice test group with content, order, an optional question count and a flag for random
 * question order.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class PracticeTestGroup : Entity
	{
		public bool RandomQuestionOrder { get; set; }
		public string GroupContent { get; set; }
		public int? NumberOfQuestionsToUse { get; set; }
		public int Order { get; set; }
	}
}
