using UnityEngine;

namespace NormeTia 
{
	#region Static Class
	/// <summary>
	/// Shared helpers in the NormeTia namespace.
	/// </summary>
	public static class Helpers
	{
		#region Static memeber methods
		/// <summary>
		/// Performs a recrusive search for the component T, looking upwards through
		/// the GameObject's parents.
		/// </summary>
		public static T FindComponentInParentHierarchy<T>( GameObject childToCheckFrom )
		{
			// Check for a component 
			T component = childToCheckFrom.GetComponent<T>();
			// Tested as a Unity object, as a missing component may not compare equal to null through
			// a generic T.
			if( null != component as Object )
			{
				return ( component );
			}
			
			// Check up the hierarchy
			for( Transform t = childToCheckFrom.transform; null != t.parent; t = t.parent.transform )
			{
				component = t.parent.GetComponent<T>();
				if( null != component as Object )
				{
					return( component );
				}
			}

			// Otherwise return nothing.
			return ( default( T ) );
		} // End of FindComponentInParentHierarchy
		#endregion
	}
	#endregion
}
