using System;
using UnityEngine;

// The Android gallery picker. Here the user cancels: no image is ever loaded.
public static class AndroidImagePicker
{
	public static Action<string, Texture2D> OnImageLoad;

	public static void BrowseImage()
	{
	}
}
