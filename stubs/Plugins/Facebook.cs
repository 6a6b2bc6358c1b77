// Stand-in for the Facebook SDK (a sign-in service): the loader hands the SDK its platform
// component, which does nothing more.
using UnityEngine;

namespace Facebook
{
	public interface IFacebook { }

	public static class FB
	{
		public static IFacebook Instance { get; private set; }

		public abstract class CompiledFacebookLoader : MonoBehaviour
		{
			protected abstract IFacebook fb { get; }

			void Start()
			{
				Instance = fb;
				Debug.Log("[FB] loaded " + Instance.GetType().Name);
			}
		}
	}

	public static class FBComponentFactory
	{
		// Finds or makes the SDK's persistent object with a T.
		public static T GetComponent<T>() where T : MonoBehaviour
		{
			GameObject go = GameObject.Find("UnityFacebookSDKPlugin");
			if (go == null)
			{
				go = new GameObject("UnityFacebookSDKPlugin");
				Object.DontDestroyOnLoad(go);
			}
			return go.GetComponent<T>() ?? go.AddComponent<T>();
		}
	}

	public class IOSFacebook : MonoBehaviour, IFacebook { }
}
