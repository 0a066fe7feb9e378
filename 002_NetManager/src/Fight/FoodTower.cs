namespace Fight
{
    /// <summary>A food tower: a tower that also gives food.</summary>
    public class FoodTower : Tower
    {
        public int Food;

        public void Init(double hp, double atk, int food, SoldierModel model)
        {
            Init(hp, atk, model);
            Food = food;
        }
    }
}
