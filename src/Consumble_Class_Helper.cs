/*
 * Plain holder pairing a service name with its consumable names and a cost kept as text.
 */
namespace WpfApp1
{
    using System.Collections.Generic;

    class Consumble_Class_Helper
    {
        public string service { get; set; }
        public List<string> consumble_list { get; set; }
        public string cost { get; set; }
    }


}
