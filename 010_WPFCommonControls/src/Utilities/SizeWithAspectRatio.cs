/*
 * Scales a width and height ratio to the largest size that fits inside a candidate size. Whichever
 * side would overflow is pinned to the candidate's value, and the other side is derived from the
 * ratio.
 */
using System;

namespace WPFCommonControls.Utilities
{
	public static class SizeWithAspectRatio
	{
		/// <summary>
		/// Given a candidate width and height, computes the largest (width,height) pair that fits within candidateSize and keeps width and height
		/// in aspect ratio with the given width and height
		/// </summary>
		public static System.Windows.Size FitToSmallerDimension(System.Windows.Size candidateSize, double width, double height)
		{
			System.Windows.Size scaledSize = new System.Windows.Size(0.0, 0.0);

			if (width == 0.0 || height == 0.0)
			{
				throw new DivideByZeroException("Neither width nor height parameter can be set to zero");
			}

			try
			{
				// Example: candidate 200x100 with ratio 4:3 gives 100*4/3 = 133.3, not over 200,
				// but 200*3/4 = 150 exceeds 100. The height therefore stays 100 and the width
				// becomes 133.3.
				if (candidateSize.Height * width / height > candidateSize.Width)
				{
					scaledSize.Width = candidateSize.Width;
					scaledSize.Height = scaledSize.Width * height / width;
				}
				else if (candidateSize.Width * height / width > candidateSize.Height)
				{
					scaledSize.Height = candidateSize.Height;
					scaledSize.Width = scaledSize.Height * width / height;
				}
				else
				{
					// The candidate already has the requested ratio, so it is returned unchanged.
					scaledSize = candidateSize;
				}
			}
			catch (DivideByZeroException e)
			{
				throw new DivideByZeroException("Neither width nor height parameter can be set to zero", e);
			}

			return scaledSize;
		}
	}
}
