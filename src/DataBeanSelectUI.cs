/*
 * Draws the level map from GameBean. Each chapter's nodes get their lock, lit stars and select
 * animation from the level states. The star text and chest slider show stars earned out of stars
 * possible, where a star is a done challenge, counted through getStar and getStarNum.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选关地图的数据显示：关卡节点的状态、本章星数和宝箱进度。
/// </summary>
public class DataBeanSelectUI : MonoBehaviour
{
    public static DataBeanSelectUI s_dataBeanSelectUI;
    // 每章一个；子物体是本章的关卡节点（第 g 个是第 g 关），
    // 每个节点下有 lock（未开启）、stars（3 颗星）和 select（选中动画）
    public Transform[] map;
    public GameObject bagEff;
    public Text starNum;
    public Slider chestsSlider;

    void Awake()
    {
        s_dataBeanSelectUI = this;
    }

    public void init()
    {
        setMapData();
        setChestsProcess();
    }

    /// <summary>
    /// 按关卡状态显示节点：-1 未开启（lock），0 已开启未通关（播放选中动画 select），
    /// 星数是该关完成的挑战数（stars 下亮几颗）。
    /// </summary>
    public void setMapData()
    {
        for (int z = 0; z < map.Length; z++)
        {
            for (int g = 0; g < map[z].childCount; g++)
            {
                // Node g of map[z] is read against level g of chapter z, so no chapter transform
                // may have more children than GameBean has levels.
                BeanGuan guan = GameBean.beanZhang[z].guan[g];
                Transform node = map[z].GetChild(g);
                node.Find("lock").gameObject.SetActive(guan.state == -1);
                Transform stars = node.Find("stars");
                int starCount = getStar(guan);
                for (int i = 0; i < stars.childCount; i++)
                {
                    // The first starCount star children are lit, so progress [1,0,1] lights stars
                    // 0 and 1.
                    stars.GetChild(i).gameObject.SetActive(i < starCount);
                }
                node.Find("select").gameObject.SetActive(guan.state == 0);
            }
        }
    }

    public void setLevelStarNum(int zhang)
    {
        int total;
        int stars = getStarNum(zhang, out total);
        starNum.text = stars + "/" + total;
    }

    /// <summary>
    /// 正在浏览的那一章的宝箱进度（星数占比）。
    /// </summary>
    public void setChestsProcess()
    {
        int total;
        int stars = getStarNum(SelectLevelController.instince.tempZhangIndex, out total);
        // The float cast keeps 4/12 from becoming integer 0; the slider gets about 0.33.
        chestsSlider.value = (float)stars / total;
    }

    /// <summary>
    /// 只保留本章第 curId 关的选中动画。
    /// </summary>
    public void ColseAllAnimtor(int curId)
    {
        for (int z = 0; z < map.Length; z++)
        {
            for (int g = 0; g < map[z].childCount; g++)
            {
                // Only node curId in chapter GameBean.zhangIndex keeps its select object, and
                // every other node in every chapter is turned off.
                map[z].GetChild(g).Find("select").gameObject.SetActive(z == GameBean.zhangIndex && g == curId);
            }
        }
    }

    // 一关的星数：完成的挑战数
    int getStar(BeanGuan guan)
    {
        int star = 0;
        foreach (int progress in guan.tiaozhanProgress)
        {
            if (progress > 0)
            {
                star++;
            }
        }
        return star;
    }

    // 本章已得星数；total 是满星数（每个挑战一颗）
    int getStarNum(int zhang, out int total)
    {
        int stars = 0;
        total = 0;
        foreach (BeanGuan guan in GameBean.beanZhang[zhang].guan)
        {
            // Adds one star per challenge, whether done or not.
            total += guan.tiaozhanProgress.Length;
            stars += getStar(guan);
        }
        return stars;
    }
}
