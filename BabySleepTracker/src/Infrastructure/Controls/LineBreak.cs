/*
 * Newline span whose tiny default font keeps the extra line height small.
 */
using System;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Controls {
	public sealed class LineBreak : Span {
		public LineBreak() : this(2) {
		}

		public LineBreak(double fontSize = 2) {
			this.FontSize = fontSize;
			this.Text = Environment.NewLine;
		}
	}
}
