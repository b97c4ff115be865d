/*
 * Reads and writes a named public property of any object through reflection; a null object,
 * unknown property or missing accessor makes the call do nothing, or return null.
 */
using System;
using System.Reflection;

namespace MultiColumnTree {
	public class Invoker
	{
		public Invoker()
		{
		}
		
		public static void SetProperty(Object obj, String propertyName, object[] args) {
			if(obj != null) {
				Type t = obj.GetType();
				PropertyInfo pi = t.GetProperty(propertyName);
				if(pi != null) {
					// args becomes the setter's parameter list, so an ordinary property needs a
					// one-element array holding the new value.
					MethodInfo mi = pi.GetSetMethod();
					if(mi != null)
						mi.Invoke(obj, args);
				}
			}
		}

		public static Object GetProperty(Object obj, String propertyName) {
			if(obj != null) {
				Type t = obj.GetType();
				PropertyInfo pi = t.GetProperty(propertyName);
				if(pi != null) {
					MethodInfo mi = pi.GetGetMethod();
					if(mi != null)
						return mi.Invoke(obj, new object[] {});
				}
			}
			return null;
		}
	}
}
