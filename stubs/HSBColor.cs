// Stand-in for the colour-picker asset's HSBColor: only its hue is read.
public struct HSBColor
{
    public float h;
}
