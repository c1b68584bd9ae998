/*
 * Contract for a type-keyed container of game objects, with calls to activate them and save
 * session data. Add<T> requires a parameterless constructor, so the container can create the
 * instance itself.
 */
using GameFramework.Core;
using System;
using UnityEngine;

namespace GameFramework.Interfaces
{
	public interface IGameCore
	{
		T Add<T>() where T : new();
		object Add(object obj);
		T Get<T>();
		object Get(Type t);
		void Clear();
		void Activate();
        void SaveSessions();
        void SaveSession(DataSession data);
        void Remove(object obj);
        bool Contains(object obj);
        bool Contains(Type t);
    }
}
