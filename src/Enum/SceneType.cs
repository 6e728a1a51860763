public enum SceneType
{
    Non = 0,                                                         //씬 없음

    Main,                                                             //싱글/멀티 대기실 화면

    Town,                                                             //싱글/멀티 대기실 화면

    StageSelect,                                                      //싱글 스테이지 선택화면

    Prologue,                                                         //튜토리얼 화면

    Game,                                                             //실제 게임 진행 화면

    Loading,                                                          //로딩 화면

    CurrentScene,                                                       //현재 씬
}
