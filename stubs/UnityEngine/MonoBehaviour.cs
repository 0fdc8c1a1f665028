// Stand-in for the engine (UnityEngine): MonoBehaviour with its messages (found by reflection) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	/// <summary>A running coroutine: a stack of nested enumerators and what the top one waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly IEnumerator m_routine;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		int m_resumeFrame;
		float m_resumeTime;
		Coroutine m_waitFor;
		Coroutine m_waiter;
		internal bool m_done;

		internal Coroutine(IEnumerator routine)
		{
			m_routine = routine;
			m_stack.Push(routine);
		}

		/// <summary>Runs until the next yield that waits.</summary>
		internal void Step()
		{
			while (!m_done)
			{
				IEnumerator top = m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					m_done = true;
					ResumeWaiter();
					return;
				}
				if (!more)
				{
					m_stack.Pop();
					if (m_stack.Count == 0)
					{
						m_done = true;
						ResumeWaiter();
					}
					continue;
				}
				object current = top.Current;
				m_resumeFrame = Time.frameCount + 1;
				m_resumeTime = 0f;
				if (current is IEnumerator)
				{
					m_stack.Push((IEnumerator)current);
					continue;
				}
				if (current is Coroutine)
				{
					m_waitFor = (Coroutine)current;
					if (m_waitFor.m_done)
					{
						m_waitFor = null;
						continue;
					}
					m_waitFor.m_waiter = this;
					return;
				}
				if (current is WaitForSeconds)
				{
					m_resumeTime = Time.time + ((WaitForSeconds)current).m_Seconds;
				}
				return;
			}
		}

		/// <summary>A coroutine waiting for this one goes on as soon as this one ends.</summary>
		void ResumeWaiter()
		{
			Coroutine waiter = m_waiter;
			m_waiter = null;
			if (waiter != null && waiter.m_waitFor == this && !waiter.m_done)
			{
				waiter.m_waitFor = null;
				waiter.Step();
			}
		}

		/// <summary>Called once a frame after Update: resumes when what it waits for is over.</summary>
		internal void Tick()
		{
			if (m_done || m_waitFor != null || Time.frameCount < m_resumeFrame || Time.time < m_resumeTime)
			{
				return;
			}
			Step();
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal bool m_awoken;
		internal bool m_enableCalled;
		internal bool m_started;
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

		/// <summary>Finds a message method of this type by name (any access, base classes too), cached per type.</summary>
		internal MethodInfo FindMethod(string methodName)
		{
			Dictionary<string, MethodInfo> methods;
			Type type = GetType();
			if (!s_methods.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				s_methods[type] = methods;
			}
			MethodInfo m;
			if (!methods.TryGetValue(methodName, out m))
			{
				for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (candidate.Name == methodName && candidate.GetParameters().Length <= 1)
						{
							m = candidate;
							break;
						}
					}
				}
				methods[methodName] = m;
			}
			return m;
		}

		/// <summary>Calls the message method if this type has one; an exception is logged as the engine does.</summary>
		internal bool Send(string methodName, object arg = null)
		{
			MethodInfo m = FindMethod(methodName);
			if (m == null)
			{
				return false;
			}
			object result = null;
			try
			{
				result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			if (result is IEnumerator)
			{
				StartCoroutine((IEnumerator)result);
			}
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(routine);
			m_coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.m_done = true;
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in m_coroutines)
			{
				if (c.m_routine == routine)
				{
					c.m_done = true;
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_coroutines)
			{
				c.m_done = true;
			}
			m_coroutines.Clear();
		}

		internal void TickCoroutines()
		{
			foreach (Coroutine c in m_coroutines.ToArray())
			{
				if (m_destroyed || !gameObject.activeInHierarchy)
				{
					return;
				}
				c.Tick();
			}
			m_coroutines.RemoveAll(c => c.m_done);
		}
	}
}
