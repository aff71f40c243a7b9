public enum UINotificationParameters
{
    TopSmall
}
