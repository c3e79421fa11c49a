using System;
using UnityEngine;

// The iOS photo picker. Here the user cancels: no image is ever loaded.
public static class IOSImagePicker
{
	public static Action<string, Texture2D> OnImageLoad;
}
