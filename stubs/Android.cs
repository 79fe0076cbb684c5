// Stand-in for Unity's Android bridge (UnityEngine): AndroidJavaClass finds the stand-in class of
// that full name in this library and reaches its members by name, in place of the Java side.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		readonly object target;
		protected readonly Type type;

		internal AndroidJavaObject(object target, Type type)
		{
			this.target = target;
			this.type = type;
		}

		public void Call(string methodName, params object[] args) => Invoke(target, methodName, args);
		public T Call<T>(string methodName, params object[] args) => (T)Invoke(target, methodName, args);
		public void Dispose() { }

		protected object Invoke(object on, string methodName, object[] args) =>
			type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length).Invoke(on, args);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(null, typeof(AndroidJavaClass).Assembly.GetType(className, true)) { }

		public T GetStatic<T>(string fieldName)
		{
			object value = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value, value.GetType()) : (T)value;
		}

		public T CallStatic<T>(string methodName, params object[] args) => (T)Invoke(null, methodName, args);
	}
}
