/*
 * Accepts a password only when it equals one fixed literal.
 */
namespace Pelnenix.VelneVel.Core.Settings.ViewModels
{
  public class PasswordChecker
  {
    public bool CheckPassword(string password)
    {
      return password == "159";
    }
  }
}
