/*
 * Describes a helper bound to one target type that finds and uses its events, properties and
 * methods by name, tests its type against others and creates instances; ObjectType gives the bound
 * type.
 */
using System;
using System.Reflection;

namespace ReportFramework.Utils
{
	/// <summary>
	/// class which reflects on a specific target type (arg0)
	/// </summary>
	public interface IReflected
	{
		bool HasEvent(string name);
		void AddEventHandler(string eventName, object target, System.Delegate handler);
		void RemoveEventHandler(string eventName, object target, System.Delegate handler);
		bool HasProperty(string name);
		bool HasProperty(string name, BindingFlags bindingAttr);
		bool HasProperty(string name, System.Type returnType);
		bool HasProperty(string name, System.Type[] types);
		bool HasProperty(string name, System.Type returnType, System.Type[] types);
		object GetProperty(string name);
		object GetProperty(string name, object[] index);
		void SetProperty(string name, object value);
		void SetProperty(string name, object value, object[] index);
		bool HasMethod(string name);
		bool HasMethod(string name, params Type[] types);
		bool HasMethod(string name, BindingFlags bindingAttr);
		object Invoke(string methodName, params object[] args);
		/// <summary>
		/// Naming parameter types apart from values lets an overload be chosen even when an
		/// argument is null, since null carries no runtime type.
		/// </summary>
		object Invoke(string methodName, Type[] types, object[] parameters);
		object Invoke(string methodName, BindingFlags bindAttr, Type[] types, object[] parameters);
		bool IsTypeOf(params Type[] types);
		System.Type ObjectType { get; }
		object CreateInstance();
		object CreateInstance(params object[] args);
	}
}
