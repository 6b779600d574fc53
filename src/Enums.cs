/// <summary>
/// Enumerates a web view's toolbar positions and transition edges.
/// </summary>
public enum UniWebViewToolbarPosition
{
	Top,
	Bottom
}

public enum UniWebViewTransitionEdge
{
	None,
	Top,
	Left,
	Bottom,
	Right
}
