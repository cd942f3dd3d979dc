/*
 * Contract for platform sharing of a titled message with an optional file path.
 */
using System.Threading.Tasks;

namespace RenneLor
{
    public interface IShare
    {
        Task Show(string title, string message, string filePath);
    }
}
