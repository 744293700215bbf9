/*
 * Declares an interface with one method that fills a ref string.
 */
namespace InstallDotNetHelper
{
    public interface UserAccountHelpers
    {
        bool GetAdminAccountName(ref string AdminAccount);
    }
}
