/*
 * A bet request body: an auto type, game and currency ids, and lists of bet contents and bet
 * multiples.
 */
using System.Collections.Generic;

namespace Models.VELTERIX
{
    public class V6BetInput
    {
        public string auto_type { get; set; }
        public int game_id { get; set; }
        public int currency { get; set; }
        public List<V6BetContent> bet_contents { get; set; }
        public List<V6BetMultiple> bet_multiple { get; set; }
    }

}
