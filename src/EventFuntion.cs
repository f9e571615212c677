/*
 * Declares a generic callback delegate that takes one argument and returns nothing.
 */
using UnityEngine;

public delegate void EventFuntion<T>( T obj);
