/*
 * Saves bytes under a file name and views them, or opens a stored file.
 */
namespace Mobility.Interfaces
{
    public interface IFileSaveAndOpen
    {

        void SaveAndView(string fileName, byte[] file);
        void Open(string fileName, string filePath);
    }
}
