/*
 * A content page of a learning package holding its content and display order.
 */
using Zalrivel.Sitefinity.Utils.Data.Entities;


namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class LearningPackageContentPage : Entity
	{
		public string Content { get; set; }
		public int Order { get; set; }
	}
}
