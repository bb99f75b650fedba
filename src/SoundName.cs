/// <summary>
/// Names the audio clips; each name is the Resources path that gets loaded.
/// </summary>
public enum SoundName {
    none,
    button,
    bgm,
    story,
}
