// Stand-in for the game engine's AndroidJavaClass: Java calls exist only on Android, never reached here.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			throw new PlatformNotSupportedException(className + "." + fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			throw new PlatformNotSupportedException(className + "." + methodName);
		}
	}
}
