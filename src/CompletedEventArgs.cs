/*
 * Event data that carries only whether an operation succeeded; Create sets the flag once and it is
 * read-only after that.
 */
using UnityEngine;
using System;

public class CompletedEventArgs : EventArgs
{
		private bool _isSuccess;
		
		public CompletedEventArgs ()
		{
		}
		
		
		public bool isSuccess {
				get { return _isSuccess; }
		}
		
		
		public static CompletedEventArgs Create (bool isSuccess)
		{
				return new CompletedEventArgs () {
						_isSuccess = isSuccess
				};
		}
}
