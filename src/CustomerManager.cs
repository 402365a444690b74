using System.Collections.Generic;
using EasyExcelGenerated;
using UnityEngine;

/// <summary>
/// Creates the guests, steps every guest's path each frame, moves the waiting queue on toward the
/// door and removes a guest once it has walked off the floor.
/// </summary>
public class CustomerManager : MonoSingleton<CustomerManager>
{
    public List<Customer> customerList = new List<Customer>();
    public List<Customer> buyList = new List<Customer>();//买菜排队

    public Customer CreateCustomer(CustomerType type)
    {
        GridManager grid = GridManager.Instance;
        grid.BuildGrid();
        Customer cus = Instantiate(Resources.Load<Customer>("Prefabs/Customer"), grid.transform);
        cus.duBai.cus = cus;
        cus.buy.cus = cus;
        cus.pao.cusSelf = cus;
        cus.transform.position = grid.goInPoint[type].transform.position;
        cus.InitData(GetGuest(), type);
        customerList.Add(cus);
        return cus;
    }

    /// <summary>
    /// An unlocked guest from CustomerConfig, with one of its foods picked by the FoodsPro weights.
    /// </summary>
    CustomerAndFood GetGuest()
    {
        var list = new List<CustomerConfig>();
        foreach (CustomerConfig c in StaticData.Instance.GetInfoList<CustomerConfig>())
        {
            CustomerData data;
            if (!MainPlayManager.playData.customerDic.TryGetValue(c.Id, out data) || !data.isLock)
            {
                list.Add(c);
            }
        }
        CustomerConfig config = list[Random.Range(0, list.Count)];
        var foods = new List<int>();
        int sum = 0;
        for (int i = 0; i < config.Foods.Length && config.Foods[i] != ""; i++)
        {
            foods.Add(i);
            sum += config.FoodsPro != null && i < config.FoodsPro.Length ? config.FoodsPro[i] : 1;
        }
        string food = foods.Count > 0 ? config.Foods[0] : "";
        int ran = Random.Range(0, sum);
        foreach (int i in foods)
        {
            ran -= config.FoodsPro != null && i < config.FoodsPro.Length ? config.FoodsPro[i] : 1;
            if (ran < 0)
            {
                food = config.Foods[i];
                break;
            }
        }
        CustomerAndFood guest = new CustomerAndFood();
        guest.config = config;
        guest.eatFond = food;
        return guest;
    }

    private void Update()
    {
        ForCustomerToDesk();
        for (int i = customerList.Count - 1; i >= 0; i--)
        {
            Customer cus = customerList[i];
            if (cus == null)
            {
                customerList.RemoveAt(i);
                continue;
            }
            CustomerState before = cus.State;
            if (!cus.UpdatePath())
            {
                customerList.Remove(cus);
                buyList.Remove(cus);
                Destroy(cus.gameObject);
                continue;
            }
            // A diner who has just come out of the door may drop litter there.
            if (before == CustomerState.OutWait && cus.State == CustomerState.OverFood)
            {
                cus.ShowRubbish(cus.fromGrid);
            }
        }
    }

    /// <summary>
    /// Moves each waiting guest who has reached its cell one cell on toward the door, when no other
    /// waiting guest is headed for that cell.
    /// </summary>
    public void ForCustomerToDesk()
    {
        foreach (Customer cus in customerList)
        {
            if (cus == null || cus.State != CustomerState.GoWait || cus.toGrid == null) continue;
            GridItem next = cus.toGrid.GetNextItem(cus.targetIndex);
            if (next == null || !Arrived(cus)) continue;
            bool taken = false;
            foreach (Customer other in customerList)
            {
                if (other != null && other != cus && other.State == CustomerState.GoWait && other.toGrid == next)
                {
                    taken = true;
                }
            }
            if (!taken)
            {
                cus.GoNextTarByState(CustomerState.GoWait);
            }
        }
    }

    // The guest stands at (or just past) its toGrid once its walk along the segment is done.
    bool Arrived(Customer cus)
    {
        Vector3 from = cus.fromGrid.transform.position;
        Vector3 seg = cus.toGrid.transform.position - from;
        return Vector3.Dot(cus.transform.position - from, seg) >= seg.sqrMagnitude * 0.999f;
    }
}
