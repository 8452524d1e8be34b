using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One car of CarSelectPanel's strip (spawned from UIPool); cars above MaxCarId show locked.
/// </summary>
public class CarSelectCarItem : MonoBehaviour
{
    public Image carImage;
    public GameObject lockGO;
    public GameObject selectGO;

    public int carId { get; private set; }

    public void SetData(int carId)
    {
        this.carId = carId;
        carImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.CarAtlas, carId.ToString());
        carImage.SetNativeSize();
        RefreshData();
    }

    public void RefreshData()
    {
        lockGO.SetActive(carId > PlayerData.Instance.MaxCarId);
    }

    public void SetSelect(bool select)
    {
        selectGO.SetActive(select);
    }
}
