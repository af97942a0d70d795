/*
 * Base model carrying the host and URL protocol that EmailBase.LoadModel fills in.
 */
namespace Zalrivel.Sitefinity.LMS.Business.Emails
{
	public abstract class EmailModelBase
	{
		public string Domain { get; set; }
		public string UrlProtocol { get; set; }
	}
}
