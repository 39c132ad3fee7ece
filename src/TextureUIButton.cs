using UnityEngine;

/// <summary>
/// Textures of the wave, pause and faster buttons: as they are by default, and once clicked.
/// </summary>
[System.Serializable]
public class TextureUIButton
{
    public Default textureUIButtonDefault;
    public Clicked textureUIButtonClicked;

    [System.Serializable]
    public class Default
    {
        public Texture buttonNewWaveOn, buttonPauseOn, buttonFaster1x;
    }

    [System.Serializable]
    public class Clicked
    {
        public Texture buttonNewWaveOff, buttonPauseOff, buttonFaster2x;
    }
}
