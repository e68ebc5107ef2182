/*
 * A horizontal slider made of a track sprite and a handle sprite that maps the handle's x position
 * to a value between minValue and maxValue. Update takes a mouse x, clamps it to the handle's
 * travel, derives the value and snaps the handle there. GetPositionFromPercentage turns a 0 to 100
 * percentage back into an x, and UpdateSliderPosition uses it to place the handle for the stored
 * value, shifted by an offset.
 */
using System;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;

public class Slider
{
    public Sprite sliderBackground;
    public Sprite sliderHandle;
    private float value;
    private float minValue;
    private float maxValue;

    public Slider(Vector2f position, float width, float height, float minValue, float maxValue)
    {
        // Slider background
        Texture sliderBackgroundTexture = new Texture("Assets/GUI/volumeSlider.png");
        this.sliderBackground = new Sprite(sliderBackgroundTexture);
        // Origin is in local coordinates, so it is taken from the bounds before any scale is set,
        // while they still equal the texture size; this centres the track on position.
        this.sliderBackground.Origin = new Vector2f(sliderBackground.GetGlobalBounds().Width / 2, sliderBackground.GetGlobalBounds().Height / 2);

        float scaleX = width / sliderBackground.Texture.Size.X;
        float scaleY = height / sliderBackground.Texture.Size.Y;
        // The smaller ratio keeps the aspect ratio: a 200x20 texture asked to fill 400x20 gets
        // scale 1, so it stays 200 wide.
        float uniformScale = Math.Min(scaleX, scaleY); 

        this.sliderBackground.Scale = new Vector2f(uniformScale, uniformScale);
        this.sliderBackground.Position = position;

        // Handle
        Texture sliderHandleTexture = new Texture("Assets/GUI/volumeHandle.png");
        this.sliderHandle = new Sprite(sliderHandleTexture);
        this.sliderHandle.Origin = new Vector2f(sliderHandle.GetGlobalBounds().Width / 2, sliderHandle.GetGlobalBounds().Height / 2);

        this.sliderHandle.Scale = new Vector2f(height / sliderHandle.Texture.Size.Y, height / sliderHandle.Texture.Size.Y);
        this.sliderHandle.Position = new Vector2f(this.sliderBackground.Position.X + this.sliderBackground.GetGlobalBounds().Width, position.Y);
        
        

        this.minValue = minValue;
        this.maxValue = maxValue;
        this.value = 100;
    }

    public void Update(float mouseX)
    {
        float handleWidth = sliderHandle.GetGlobalBounds().Width;
        float mouseXClamped = Math.Clamp(mouseX, sliderBackground.Position.X - sliderBackground.GetGlobalBounds().Width / 2 + handleWidth / 2, sliderBackground.Position.X + sliderBackground.GetGlobalBounds().Width / 2 - handleWidth / 2);
        // The value is measured from the left end of the handle's travel, so the left end gives
        // minValue and the right end maxValue. With min 0, max 100, the centre gives 50.
        this.value = minValue + ((mouseXClamped - GetPositionFromPercentage(0)) / (sliderBackground.GetGlobalBounds().Width - handleWidth)) * (maxValue - minValue);
        // Converts the value back into a percentage and passes it through
        // GetPositionFromPercentage, so the handle lands on the clamped mouse x.
        float posX = GetPositionFromPercentage((value - minValue) / (maxValue - minValue) * 100);
        sliderHandle.Position = new Vector2f(posX, sliderHandle.Position.Y);
        
    }

    public void UpdateSliderPosition(float offsetX)
    {
        float posX = GetPositionFromPercentage((value - minValue) / (maxValue - minValue) * 100);
        sliderHandle.Position = new Vector2f(posX - offsetX, sliderHandle.Position.Y);
    }

    /// <summary>
    /// The handle's centre travels between the track ends, each inset by half a handle width. A
    /// track centred at 500 and 200 wide with a 20-wide handle gives 410 to 590, and 50 percent
    /// gives 500.
    /// </summary>
    public float GetPositionFromPercentage(float percentage)
    {
        float handleWidth = sliderHandle.GetGlobalBounds().Width;
        float minPositionX = (sliderBackground.Position.X - sliderBackground.GetGlobalBounds().Width / 2 + handleWidth / 2);
        float maxPositionX = (sliderBackground.Position.X + sliderBackground.GetGlobalBounds().Width / 2 - handleWidth / 2);
        percentage = Math.Clamp(percentage, 0, 100);
        float valueSliderHandlePos = minPositionX + (percentage / 100) * (maxPositionX - minPositionX);
        return valueSliderHandlePos;
    }

    public void Draw(RenderWindow window)
    {
        window.Draw(sliderBackground);
        window.Draw(sliderHandle);
    }

    public float Value
    {
        get { return value; }
    }

    /// <summary>
    /// Tests only the handle's bounds, not the track's.
    /// </summary>
    public bool IsMouseOver(Vector2f mousePosition)
    {
        return sliderHandle.GetGlobalBounds().Contains(mousePosition.X, mousePosition.Y);
    }
}
