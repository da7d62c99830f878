using UnityEngine;

/// <summary>
/// MonoBehaviour singleton: Instance finds the scene's object of type T, or creates a GameObject
/// carrying it when none exists. OnInitialize runs once, from Awake.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	private static T instance_;
	private bool initialized_;

	public static T Instance
	{
		get
		{
			if (instance_ == null)
			{
				instance_ = (T)FindObjectOfType(typeof(T));
				if (instance_ == null)
				{
					instance_ = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				instance_.initialize();
			}
			return instance_;
		}
	}

	/// <summary>
	/// True while an instance lives; unlike Instance it never creates one.
	/// </summary>
	public static bool ExistInstance
	{
		get { return instance_ != null; }
	}

	public virtual void OnInitialize()
	{
	}

	protected virtual void Awake()
	{
		if (instance_ == null)
		{
			instance_ = (T)this;
		}
		else if (instance_ != this)
		{
			Destroy(this);
			return;
		}
		initialize();
	}

	/// <summary> Runs when the instance is destroyed. </summary>
	public virtual void OnFinalize()
	{
	}

	protected virtual void OnDestroy()
	{
		if (instance_ == this)
		{
			OnFinalize();
			instance_ = null;
		}
	}

	private void initialize()
	{
		if (initialized_)
		{
			return;
		}
		initialized_ = true;
		OnInitialize();
	}
}
