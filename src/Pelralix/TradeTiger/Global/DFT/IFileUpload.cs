/*
 * Contract for adding FileParameter items and reading them back as an array.
 */
using System.IO;

namespace Pelralix.TradeTiger.Global.DFT
{
    public interface IFileUpload
    {
        void AddFiles(FileParameter fileParameter);
        FileParameter[] GetFileParmeters();
    }

}
