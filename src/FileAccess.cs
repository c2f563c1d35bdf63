using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lines
{
	/// <summary>
	/// Forwards every call to the platform implementation resolved when the instance is created. If
	/// none is registered the field is null and each method throws.
	/// </summary>
	class FileAccess
	{
		//Leverage the dependency service to resolve the platform-specific implementation at runtime
		IFileAccess fileAccess = DependencyService.Get<IFileAccess>();

		/// <summary>
		/// Returns the platform task directly, so its exceptions reach the caller unchanged.
		/// </summary>
		public Task<bool> ExistsAsync(string filename)
		{
			return fileAccess.ExistsAsync(filename);
		}

		public Task WriteTextAsync(string filename, string text)
		{
			return fileAccess.WriteTextAsync(filename, text);
		}

		public Task<string> ReadTextAsync(string filename)
		{
			return fileAccess.ReadTextAsync(filename);
		}
	}
}
