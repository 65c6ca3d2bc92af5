/*
 * Platform hooks for storage: the old database path, the app folder, and opening backups.
 */
namespace Dradavex.MyBoardGameCollection.Interfaces
{
    public interface IPlatformSpecific
    {
        string GetDatabaseOldLocation();
        string GetApplicationFolder();
        void OpenBackupFolder();
    }
}
