// Stand-in for Google Mobile Ads: the banner size type (src names no value of it).
public enum GADBannerSize
{
}
