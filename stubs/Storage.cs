// Stand-in for Microsoft.Xna.Framework.Storage (the console's storage device), which MonoGame
// does not have. The device is always there; a container is a folder named after it under the
// user's local application data folder, and its files are real files in that folder.
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
	public class StorageDevice
	{
		private string openingContainer;

		public bool IsConnected { get { return true; } }

		public static IAsyncResult BeginShowSelector(int player, AsyncCallback callback, object state)
		{
			return CompletedResult.Complete(callback, state);
		}

		public static StorageDevice EndShowSelector(IAsyncResult result)
		{
			return new StorageDevice();
		}

		public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
		{
			openingContainer = displayName;
			return CompletedResult.Complete(callback, state);
		}

		public StorageContainer EndOpenContainer(IAsyncResult result)
		{
			return new StorageContainer(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), openingContainer));
		}
	}

	public class StorageContainer : IDisposable
	{
		private string folder;

		public StorageContainer(string folder)
		{
			this.folder = folder;
			Directory.CreateDirectory(folder);
		}

		public bool FileExists(string file)
		{
			return File.Exists(Path.Combine(folder, file));
		}

		public Stream OpenFile(string file, FileMode mode)
		{
			return File.Open(Path.Combine(folder, file), mode);
		}

		public Stream CreateFile(string file)
		{
			return File.Create(Path.Combine(folder, file));
		}

		public void Dispose()
		{
		}
	}
}
