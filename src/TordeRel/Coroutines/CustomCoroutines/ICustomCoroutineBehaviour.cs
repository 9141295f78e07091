/*
 * Behaviour that raises an OnDisabled event for custom coroutine code.
 */
using UnityEngine;
using System;

namespace TordeRel.Coroutines.CustomCoroutines
{
	public interface ICustomCoroutineBehaviour
	{
		event EventHandler OnDisabled;
	}
}
