/*
 * An exception type that carries a message and nothing else.
 */
using System;

namespace Alsanor.RoadToGlory.Parser
{
	public class InvalidJsonException : Exception
	{
		public InvalidJsonException(string message) : base(message)
		{
		}
	}
}
