// Stand-in for the game engine's AndroidJavaObject: Java calls exist only on Android, never reached here.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			throw new PlatformNotSupportedException(className + "." + methodName);
		}

		public void Dispose()
		{
		}
	}
}
