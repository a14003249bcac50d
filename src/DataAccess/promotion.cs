/*
 * Pairs a Shkala number with its PromotionText, with no collections or references.
 */
namespace SelreRen.DataAccess
{
    public class promotion
    {
        public int Shkala { get; set; }
        public string PromotionText { get; set; }
    }
}
