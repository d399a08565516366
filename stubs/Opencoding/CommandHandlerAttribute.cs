// Replacement for the debug console's CommandHandlerAttribute: marks a static method as a console command.
using System;

namespace Opencoding.CommandHandlerSystem
{
	[AttributeUsage(AttributeTargets.Method)]
	public class CommandHandlerAttribute : Attribute
	{
		public string Description { get; set; }
	}
}
