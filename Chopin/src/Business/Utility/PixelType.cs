/*
 * Three pixel formats with fixed values: black-white 0, grayscale 1, RGB 2.
 */
namespace Chopin.Business.Utility
{
	public enum PixelType
	{
		BlackWhite = 0,
		GrayScale = 1,
		RGB = 2
	}
}
