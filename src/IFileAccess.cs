/*
 * Declares asynchronous platform calls that check, write and read text files by filename.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lines
{
	public interface IFileAccess
	{
		Task<bool> ExistsAsync(string filename);
		Task WriteTextAsync(string filename, string text);
		Task<string> ReadTextAsync(string filename);
	}
}
