/*
 * A practice test question that adds only a display order to the Entity base.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class PracticeTestQuestion : Entity
	{
		public int Order { get; set; }
	}
}
