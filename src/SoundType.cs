/// <summary>
/// The value indexes SoundManager.listSound, so the clips follow this order.
/// </summary>
public enum SoundType
{
	switche,
	magic,
	clap,
	steam,
	coin,
	fairy
}
