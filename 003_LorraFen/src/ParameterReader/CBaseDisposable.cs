using System;
using LocHelper = LorraFen.ParameterReader.LocalisationHelper;


namespace LorraFen.ParameterReader
{
	/// <summary>
	/// Base class for disposable Objects.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible( false )]
	public class CBaseDisposable : IDisposable
	{
		/// <summary>
		/// Localised error message for exception on use of disposed object.
		/// </summary>
		private const string _csDisposeExceptionError = "Error.PR.DisposeException";


		/// <summary>
		/// Saved information if the object was already disposed.
		/// </summary>
		protected bool _bDisposed = false;



		/// <summary>
		/// Constructor
		/// </summary>
		protected CBaseDisposable()
		{ 
		}


		/// <summary>
		/// Destructor
		/// </summary>
		~CBaseDisposable()
		{
			// Destructors are converted by compiler to overided Finalize methods.
			Dispose();
		}


		/// <summary>
		/// Checks if the object was already disposed and if so it throws an Exception.
		/// </summary>
		protected void CheckDisposedStateThrowException()
		{
			// Every public accessor of the derived output classes calls this first, so after
			// Dispose a read of LabelText, Active, Children or a value throws instead of returning
			// stale data.
			if( _bDisposed )
			{
				// Object was already disposed and shouldn't be used any longer.
				throw new System.ObjectDisposedException( LocHelper.GetString( _csDisposeExceptionError ) );
			}
		}


		/// <summary>
		/// Frees, releases, or resets resources asociated with a managed object.
		/// </summary>
		public virtual void Dispose()
		{
			// The flag makes Dispose idempotent: the finalizer calls it again after an explicit
			// Dispose, and the second call does nothing.
			if( !_bDisposed )
			{
			    // Object wasn't disposed, free related "managed" Objects if there exists any.
				// No managed objects here...


                // Run here like "if" statement so it doesn't depend on special C# compiler commands.
			    _bDisposed = true;
			}
		}
	}
}
