/*
 * A test group with an optional count of question groups to use and a flag to randomise them.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class TestGroup : Entity
	{
		public bool RandomQuestionGroupOrder { get; set; }
		public int? NumberOfQuestionGroupsToUse { get; set; }
	}
}
