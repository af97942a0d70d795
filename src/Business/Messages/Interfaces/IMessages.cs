/*
 * Holds success and error message text; each getter takes an optional reset flag, which defaults
 * to false.
 */
namespace Zalrivel.Sitefinity.LMS.Business.Messages.Interfaces
{
  public interface IMessages
  {
    void SetSuccess(string message);
    void SetError(string message);

    string GetSuccess(bool reset = false);
    string GetError(bool reset = false);
  }
}
