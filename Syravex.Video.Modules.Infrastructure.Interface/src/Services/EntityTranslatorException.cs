/*
 * Exception for entity translation errors; each constructor passes its message and inner exception
 * straight to Exception.
 */
using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.Services
{
	[Serializable]
	public class EntityTranslatorException : Exception {

		public EntityTranslatorException()
		{
		}
		public EntityTranslatorException(string message) : base(message)
		{
		}

		public EntityTranslatorException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

}
