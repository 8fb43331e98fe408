/*
 * Holds a color as integer hue degrees plus saturation, lightness and alpha in 0..1, and converts
 * to and from Unity's Color by the chroma formulas. Property setters clamp their values, but
 * constructors store what they are given.
 */
using UnityEngine;

public class ColorHsl{
    private int _h;
    private float _s;
    private float _l;
	private float _a;

    public ColorHsl()
    {
        _h = 0;
        _s = _l = 0f;
		_a = 1f;
    }

    public ColorHsl(int _h, float _s, float _l)
    {
        this._h = _h;
        this._s = _s;
        this._l = _l;
		this._a = 1;
    }

	public ColorHsl(int _h, float _s, float _l, float _a) : this(_h,_s,_l)
	{
		this._a = _a;
	}

    public ColorHsl(ColorHsl c)
    {
        _h = c._h;
        _s = c._s;
        _l = c._l;
		_a = c._a;
    }

    public ColorHsl(Color c)
    {
		// original code from Wikipedia (http://fr.wikipedia.org/wiki/TSL_(colorim%C3%A9trie))
		_a = c.a;
		// The order only feeds Max and Min, so it does not change the result.
		float[] rbg = new float[]{c.r,c.b,c.g};
		float max = Mathf.Max(rbg);
		float min = Mathf.Min(rbg);
		float chroma = max-min;
		_l = (max+min)/2;
		float H = 0;
		if (chroma == 0)
		{
			H = 0;
		}
		else if (max == c.r)
		{
			// Pure red (1,0,0): chroma 1 and max is r, so H is 0, giving h 0, l 0.5 and s 1.
			H = ((c.g-c.b)/chroma)%6;
		}
		else if (max == c.g)
		{
			H = ((c.b-c.r)/chroma)+2;
		}
		else if (max == c.b)
		{
			H = ((c.r-c.g)/chroma)+4;
		}
		if (H < 0)
			H += 6;
		
		// Truncated to whole degrees: H 0.5 becomes 30.
		_h = (int)(60*H);
		
		
		// Grey has no saturation. This also avoids dividing by zero at l 0 or 1, where chroma is
		// 0.
		if (chroma == 0)
			_s = 0;
		else
			_s = chroma / (1-Mathf.Abs(2*_l-1));
    }

    public int h
    {
        get {
            return _h;
        }
        set
        {
            if (value > 360)
                value = 360;
            if (value < 0)
                value = 0;
            _h = value;
        }
    }

    public float s
    {
        get {
            return _s;
        }
        set
        {
            if (value > 1f)
                value = 1f;
            if (value < 0f)
                value = 0f;
            _s = value;
        }
    }

    public float l
    {
        get {
            return _l;
        }
        set
        {
            if (value > 1f)
                value = 1f;
            if (value < 0f)
                value = 0f;
            _l = value;
        }
    }
	public float a
	{
		get {
			return _a;
		}
		set
		{
			if (value > 1f)
				value = 1f;
			if (value < 0f)
				value = 0f;
			_a = value;
		}
	}

    public Color getRGBColor()
    {
		// original code from Wikipedia (http://fr.wikipedia.org/wiki/TSL_(colorim%C3%A9trie))
		float chroma = _s*(1-Mathf.Abs(2*_l-1));
		float H = _h/60.0f;
		// For h 120, H is 2 and X is 0, so the H<3 branch gives pure green at full chroma.
		float X = chroma*(1-Mathf.Abs(H%2f-1f));
		float R_=0,G_=0,B_=0;
		if (H<1)
		{
			R_ = chroma;
			G_ = X;
		}
		else if (H<2)
		{
			R_ = X;
			G_ = chroma;
		}
		else if (H<3)
		{
			G_ = chroma;
			B_ = X;
		}
		else if (H<4)
		{
			G_ = X;
			B_ = chroma;
		}
		else if (H<5)
		{
			R_ = X;
			B_ = chroma;
		}
		else if (H<=6)
		{
			R_ = chroma;
			B_ = X;
		}
		// Lifts all channels so the result has the requested lightness.
		float m = _l-0.5f*chroma;
		float R = R_ + m;
		float G = G_ + m;
		float B = B_ + m;
        return new Color(R,G,B,_a);
    }

    public override string ToString()
    {
		return string.Format ("HSL({0:F3}, {1:F3}, {2:F3}, {3:F3})", _h, _s, _l, _a);
    }
}
