using System;
using System.Collections.Generic;

namespace VALRORIO.Actions
{
	/// <summary>
	/// Action pool. 其实是需要自己实现Pool，而不是依赖系统的Pool机制.
	/// </summary>
	internal class ActionsPool
	{
		private readonly Dictionary<Type, List<WarAction>> pools = new Dictionary<Type, List<WarAction>>();
		
		public ActionsPool()
		{
		}

		/// <summary>
		/// Allocate the specified Action. Note! 只供内部使用，不能随意调用.
		/// </summary>
		/// <returns>The Action.</returns>
		/// <typeparam name="T">Action type.</typeparam>
		public T Allocate<T>() where T: WarAction, new()
		{
			// Keeps one pool per concrete type. The first request for a type creates its list.
			var type = typeof(T);
			List<WarAction> pool = null;
			pools.TryGetValue(type, out pool);
			if (pool == null)
			{
				pool = new List<WarAction>();
				pools[type] = pool;
			}
			
			T action;
			if (pool.Count > 0)
			{
				// Reuses the most recently recycled instance, so the list works as a stack.
				action = (T) pool[pool.Count - 1];
				pool.RemoveAt(pool.Count - 1);
			}
			else
			{
				action = new T();
			}
		
			return action;
		}

		/// <summary>
		/// Recycle the specified Action.
		/// </summary> 
		/// <param name="action">Action.</param>
		/// <typeparam name="T">Action type.</typeparam>
		public void Recycle<T>(T action) where T: WarAction
		{
			if (action == null)
				return;
			
			// This throws when the type has never been allocated, because its pool list does not
			// exist yet.
			var pool = pools[action.GetType()];
			pool.Add(action);
		}
		
		public void Clear()
		{
			pools.Clear();
		}
	}
}
