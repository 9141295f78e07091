/*
 * Adds or removes array elements by building a new array one longer or shorter and reassigning the
 * caller's array reference.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ArrayHelper {
	public static T AddArrayElement<T>(ref T[] array) where T : new() { //bugfix for unity 3.5
		T newElement = default(T);
		// A non-null default means T is a value type, so the default is kept. A reference type
		// gets a fresh instance instead of null.
		if(newElement!=null) { //value type
			newElement = default(T);
		}
		else { //reference type
			newElement = new T();
		}
		return AddArrayElement(ref array, newElement);
	}
	public static T AddArrayElement<T>(ref T[] array, T elToAdd) {
		T[] newArray;
		
		if(array == null) {
			array = new T[1];
			array[0] = elToAdd;
		}
		else {
			newArray = new T[array.Length+1];
			array.CopyTo(newArray, 0);
			newArray[array.Length] = elToAdd;
			array = newArray;
		}

		return elToAdd;
	}
	
	public static void DeleteArrayElement<T>(ref T[] array, int index) {
		if(index >= array.Length || index < 0) {
			Debug.LogWarning("invalid index in DeleteArrayElement: "+index);
			return;
		}
		
		// Example: length 4 and index 1 give a length-3 array holding the old elements 0, 2 and 3.
		T[] newArray = new T[array.Length-1];
		int i;
		for(i=0;i<index;i++) {
			newArray[i] = array[i];
		}
		for(i=index+1;i<array.Length;i++) {
			newArray[i-1] = array[i];
		}
		array = newArray;
	}
}
