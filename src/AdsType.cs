/// <summary>
/// Members have no explicit values, so inserting one shifts every later ordinal.
/// </summary>
public enum AdsType
{
    RV,               // 갓 리스타트 시
    RV_GoldDouble,    // 고드 더블계산
    RV_SkinOpen,      // 스킨을 오픈함
    RV_StageSkip,     // 스테이지 클리어 스킵
    RV_GetStuff,      // 스테이지 클리어 후 유물 획득하기
    RV_GetImmortal,   // 갓 획득하기
    RV_QuestReward,   // 일일퀘스트 단일 보상
    Inter             // 갓 리스타트 시 3회 이상 시
}
