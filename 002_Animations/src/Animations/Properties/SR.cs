/*
 * Fetches localized strings from the resources named by BaseName in the executing assembly; the
 * ResourceManager is built on first access to Reader and reused afterwards.
 */
using System.Reflection;
using System.Resources;

namespace BelraRio.Animations
{
	internal static class SR
	{
		private static readonly string BaseName = "BelraRio.Animations.Resources";

		private static ResourceManager reader;

		public static string Get(string name)
		{
			return Reader.GetString(name);
		}

		public static string Get(string name, params object[] args)
		{
			return string.Format(Get(name), args);
		}
		public static ResourceManager Reader
		{
			get
			{
				if (reader == null)
					reader = new ResourceManager(BaseName, Assembly.GetExecutingAssembly());
				return reader;
			}
		}
	}
}
