/*
 * Keeps only the most recent size items in insertion order, backed by a linked list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TordeRel.Collections
{
	public class RingBuffer<T> : IEnumerable<T>
	{
		private readonly int size;
		private readonly LinkedList<T> list = new LinkedList<T>();

		public RingBuffer(int size)
		{
			if (size <= 0)
				throw new ArgumentOutOfRangeException("The size must be greater than zero!");
			
			this.size = size;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return list.GetEnumerator();
		}

		public void Add(T o)
		{
			list.AddLast(o);
			// Example: with size 3, adding a, b, c and d leaves b, c and d, which are enumerated
			// oldest first.
			if (list.Count > size)
				list.RemoveFirst();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}
}
