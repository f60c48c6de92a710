/// <summary>
/// The flappy level's name for the camera; GameCameraFlappyJew.Instance is GameCamera.Instance.
/// </summary>
public class GameCameraFlappyJew : GameCamera { }
