using System;

namespace VelmeVan
{
	/// <summary>
	/// An error handed to the RaiseError delegates: its kind and the exception's message.
	/// </summary>
	public class Error
	{
		public Error(enErrorType pErrorType, Exception pException)
		{
			ErrorType = pErrorType;
			Exception = pException;
		}

		public enErrorType ErrorType { get; private set; }
		public Exception Exception { get; private set; }
		public string Message { get { return Exception == null ? "" : Exception.Message; } }
	}

	public static class Globals
	{
		/// <summary>The error kind of a failed export: the user is told, and the export stops.</summary>
		public const enErrorType MsgBoxWithLogOption = enErrorType.eET_Abort;
	}
}
