/*
 * Declares a save file that can be shut through one parameterless Close call.
 */
namespace SYMETRO.SaveX
{
    public interface IClosableSaveFile
    {
        void Close();
    }
}
