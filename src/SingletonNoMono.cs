/*
 * Lazily creates a single T on the first Instance read, checking and creating under a lock so that
 * concurrent first reads share one object.
 */
using UnityEngine;

public class SingletonNoMono<T> where T : new()
{
	private static T mInstance = default(T);
	private static readonly object _lock = new object();

	public static T Instance
	{
		get
		{
			lock (_lock)
			{
				if (mInstance == null)
				{
					mInstance = new T();
				}
			}

			return mInstance;
		}
	}
}
