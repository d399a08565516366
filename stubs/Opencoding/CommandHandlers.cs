// Replacement for the debug console's CommandHandlers: the registry of [CommandHandler] methods and a runner for a typed line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Opencoding.CommandHandlerSystem
{
	public static class CommandHandlers
	{
		// By method name, case-insensitive; re-registering a name replaces its method.
		static Dictionary<string, MethodInfo> _commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Keeps the type's static methods, public and private, that carry [CommandHandler].
		/// </summary>
		public static void RegisterCommandHandlers(Type type)
		{
			MethodInfo[] methods = type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			foreach (MethodInfo method in methods)
			{
				if (method.IsDefined(typeof(CommandHandlerAttribute), false))
				{
					_commands[method.Name] = method;
				}
			}
		}

		/// <summary>
		/// Runs a line such as "AddCoins 100": the first word names the command, the others are its
		/// arguments. Prints one line and returns false when the command is unknown or the arguments
		/// do not fit; exceptions thrown by the command itself propagate.
		/// </summary>
		public static bool RunCommand(string line)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return false;
			}
			MethodInfo method;
			if (!_commands.TryGetValue(words[0], out method))
			{
				Console.WriteLine("console: unknown command '" + words[0] + "'");
				return false;
			}
			ParameterInfo[] parameters = method.GetParameters();
			object[] arguments = new object[parameters.Length];
			bool fits = parameters.Length == words.Length - 1;
			for (int i = 0; fits && i < parameters.Length; i++)
			{
				try
				{
					arguments[i] = Convert.ChangeType(words[i + 1], parameters[i].ParameterType, CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
					fits = false;
				}
			}
			if (!fits)
			{
				Console.WriteLine("console: " + method.Name + " expects (" + Signature(parameters) + ")");
				return false;
			}
			// DoNotWrapExceptions: the command's own exception is logged as it was thrown.
			try
			{
				method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return false;
			}
			return true;
		}

		static string Signature(ParameterInfo[] parameters)
		{
			string[] parts = new string[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				parts[i] = parameters[i].ParameterType.Name + " " + parameters[i].Name;
			}
			return string.Join(", ", parts);
		}
	}
}
