// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable): calls reach the stand-in Java classes in stubs/Android by Java class name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		// The stand-in Java classes by Java class name; their public static methods and fields are the Java members.
		// A class or member not found here does nothing and answers default, so a call into an absent Java class is harmless.
		public static readonly Dictionary<string, Type> JavaClasses = new Dictionary<string, Type> {
			{ "com.unity3d.player.UnityPlayer", typeof(Android.UnityPlayer) },
			{ "com.unity3d.player.UnityPlayerActivity", typeof(Android.UnityPlayerActivity) },
			{ "com.selrivik.FCUnityBridge", typeof(Android.FCUnityBridge) },
			{ "com.pelvonia.freak.UnityPlayerNotificationManager", typeof(Android.UnityPlayerNotificationManager) },
		};

		Type javaClass;

		public AndroidJavaObject(string className) { JavaClasses.TryGetValue(className, out javaClass); }

		public void Call(string methodName, params object[] args) { CallStatic<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return CallStatic<T>(methodName, args); }
		public void CallStatic(string methodName, params object[] args) { CallStatic<object>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args)
		{
			MethodInfo method = javaClass?.GetMethod(methodName);
			return method == null ? default(T) : (T)method.Invoke(null, args);
		}
		public T GetStatic<T>(string fieldName)
		{
			FieldInfo field = javaClass?.GetField(fieldName);
			return field == null ? default(T) : (T)field.GetValue(null);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
