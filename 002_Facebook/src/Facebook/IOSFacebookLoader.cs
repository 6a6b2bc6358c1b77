/*
 * Gives the compiled Facebook loader its iOS implementation through fb.
 */
using UnityEngine;

namespace Facebook
{
	public class IOSFacebookLoader : FB.CompiledFacebookLoader
	{

		override protected IFacebook fb { get { return FBComponentFactory.GetComponent<IOSFacebook> (); } }
	}
}
