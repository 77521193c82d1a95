// Stand-in for the MoreGamers cross-promotion SDK (an ad service): the banner it would show is written.
namespace MG.Enums
{
	public enum BannerSize { Standard, Large }
}

namespace MG.Utils
{
	public class Singleton<T> where T : class, new()
	{
		static T _instance;

		public static T Instance => _instance ??= new T();
	}
}

public class MoreGamers
{
	public void banner(MG.Enums.BannerSize size) { UnityEngine.Debug.Log("banner: " + size); }
}
