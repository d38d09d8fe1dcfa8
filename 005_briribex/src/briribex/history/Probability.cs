/*
 * Estimates frequencies and simple Markov-chain probabilities from sequences of level types and
 * from binary range-bar strings. count_prob and count_cond_prob classify each row through
 * AnalyzeBests, skip rows that yield no type, and divide matches by counted rows.
 * count_multi_cond_prob does the same with multi-row type strings. get_levels_names lists every
 * D/U string of a given length, and multi_step_chain scores each of those paths against a
 * transition matrix. count_range_bars_cond_prob builds the integer count matrix that
 * RangeBarsMarkov turns into probabilities.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace briribex.history
{
    public static class Probability
    {
        /**
         * Probability of given levelType
         *
         * Probability of 'U' or 'D' over period of time
         */
        public static double count_prob( List<LevelInfo> tested_info, int start_row, int end_row, LevelType lev_type )
        {
            var true_value = 0;
            var total_number = 0;
            if( tested_info == null )
            {
                return 0.0;
            }

            // Rows run from start_row inclusive to end_row exclusive and must lie inside the list.
            // Only rows with a type other than None enter the denominator, so for types U, None,
            // D, U and lev_type U the result is 2/3.
            for( var i = start_row; i < end_row; i++ )
            {
                var tt = AnalyzeBests.get_lev_type( tested_info[ i ] );
                if( tt != LevelType.None )
                {
                    if( tt == lev_type )
                    {
                        true_value++;
                    }
                    total_number++;
                }
            }

            // With no typed rows in range this is 0/0.0, which gives NaN rather than an exception.
            return true_value / ( double )total_number;
        }

        /**
         * Probability of given markov chain
         *
         * 1-lev_type_1 chain length
         * 2-lev_type_2 chain length
         * Probability of 2-lev after 1-lev over period of time
         */
        public static double count_cond_prob( List<LevelInfo> tested_info, int start_row, int end_row, LevelType lev_type_1, LevelType lev_type_2 )
        {
            var true_value = 0;
            var total_number = 0;
            // None marks that no typed row has been seen yet; the first typed row only seeds it
            // and is never counted as a successor.
            var previous_type = LevelType.None;
            if( tested_info == null )
            {
                return 0.0;
            }

            for( var i = start_row; i < end_row; i++ )
            {
                var current_type = AnalyzeBests.get_lev_type( tested_info[ i ] );
                if( current_type != LevelType.None )
                {
                    if( previous_type != LevelType.None )
                    {
                        // Only transitions out of lev_type_1 enter the denominator, so this
                        // estimates the share of lev_type_2 among rows that follow lev_type_1. For
                        // typed rows U, D, U, U with lev_type_1 U and lev_type_2 D, the pairs U→D
                        // and U→U are counted and D→U is not, giving 1/2.
                        if( previous_type == lev_type_1 )
                        {
                            if( current_type == lev_type_2 )
                                true_value++;
                            total_number++;
                        }
                        // Rows typed None are skipped without touching previous_type, so a gap
                        // does not break the chain.
                        previous_type = current_type;
                    }
                    else
                    {
                        previous_type = current_type;
                    }
                }
            }

            return true_value / ( double )total_number;
        }

        /// <summary>
        /// Starts from the one-letter strings and appends D or U for each extra step, keeping D
        /// before U: size 3 yields DDD, DDU, DUD, DUU, UDD, UDU, UUD, UUU. A size of 1 or less
        /// yields just D and U. The sequence is lazy and is rebuilt on each enumeration.
        /// </summary>
        public static IEnumerable<string> get_levels_names(int size)
        {
            var string_seq = "DU".Select( x => x.ToString() );
            for( var i = 0; i < size-1; i++ )
            {
                string_seq = string_seq.SelectMany( x => "DU",
                    ( x, y ) => x + y.ToString() );
            }
            return string_seq;
        }
        
        /**
         * Probability of given markov chain
         *
         * 1-lev_type_1 chain length
         * 2-lev_type_2 chain length
         * Probability of 2-lev after 1-lev over period of time
         */
        public static double count_multi_cond_prob( List<LevelInfo> tested_info, int start_row, int end_row, string lev_type_1, string lev_type_2, int chain_length )
        {
            var true_value = 0;
            var total_number = 0;
            // An empty string plays the role None has in count_cond_prob: it means no type yet,
            // and rows for which get_multi_lev_type returns an empty string are skipped.
            var previous_type = "";
            if( tested_info == null )
            {
                return 0.0;
            }

            for( var i = start_row; i < end_row; i++ )
            {
                var current_type = AnalyzeBests.get_multi_lev_type( tested_info, i, chain_length );
                if( current_type.Length != 0 )
                {
                    if( previous_type.Length != 0 )
                    {
                        // Comparison is exact string equality, so lev_type_1 and lev_type_2 must
                        // use the same letters and length that get_multi_lev_type produces for
                        // chain_length.
                        if( previous_type == lev_type_1 )
                        {
                            if( current_type == lev_type_2 )
                                true_value++;
                            total_number++;
                        }
                        previous_type = current_type;
                    }
                    else
                    {
                        previous_type = current_type;
                    }
                }
            }

            return true_value / ( double )total_number;
        }

        /// <summary>
        /// Scores every D/U path of length predict_steps as a product of transition probabilities.
        /// Each overlapping two-letter window is parsed as a LevelType name, and the step from the
        /// window at i to the window at i+1 reads t_matrix[value - 1, value - 1], so enum value 1
        /// maps to row and column 0. For DUDU the product is t[DU,UD] * t[UD,DU]. Paths of length 2
        /// or less have no such pair and score 1.0.
        /// </summary>
        public static Dictionary<string, double> multi_step_chain( double[,] t_matrix, int predict_steps, LevelType initial_state = LevelType.None )
        {
            var res = new Dictionary<string, double>();

            var chains = get_levels_names( predict_steps );

            if (initial_state != LevelType.None)
            {
                // The first two letters of each chain name its LevelType; a one-letter chain
                // holds no initial state.
                chains = chains.Where( x => x.Length > 1 && (LevelType) Enum.Parse( typeof( LevelType ), x.Substring( 0, 2 ) )
                                            == initial_state );
            }

            foreach( var chain in chains )
            {
                var chain_prob = 1.0;
                for( var i = 0; i < chain.Length - 1; i++ )
                {
                    // This bound stops i at Length - 3, the last position where a second window
                    // starting at i+1 still fits inside the chain.
                    if (i + 1 < chain.Length-1)
                    {
                        var lev1_str = chain.Substring( i, 2 );
                        var lev2_str = chain.Substring( i+1, 2 );

                        var lev1 = ( LevelType )Enum.Parse( typeof( LevelType ), lev1_str );
                        var lev2 = ( LevelType )Enum.Parse( typeof( LevelType ), lev2_str );

                        var lev1_index = ( int ) lev1;
                        var lev2_index = ( int ) lev2;

                        chain_prob *= t_matrix[ lev1_index - 1, lev2_index - 1 ];
                    }
                }
                

                res[ chain ] = chain_prob;
            }
            return res;
        } 

        /**
         * Count probability matrix (conditional probabilities) for d consecutive bars
         */
        public static int[,] count_range_bars_cond_prob( List<char> input_data, int start_row, int end_row, int backward_chain_length, int forward_chain_length)
        {
            // Rows index the backward window and columns the forward window, each read as a binary
            // number, so lengths b and f give a 2^b by 2^f matrix; with b = 2 and f = 1 it is 4 by
            // 2.
            var t_matrix = new int[ ( int )Math.Pow( 2.0, (double) backward_chain_length ), ( int )Math.Pow( 2.0, (double) forward_chain_length ) ];

            // This returns an all-zero matrix when end_row exceeds the data length.
            if( end_row > input_data.Count )
            {
                return t_matrix;
            }

            // Each i splits the data into the b chars before it and the f chars from it on; i
            // starts at start_row + b so the backward window fits, and stops before end_row - f.
            // Every char must be '0' or '1', since Convert.ToInt32 with base 2 throws
            // FormatException for anything else. For b = 2, f = 1 and data 1, 0, 1 at i = 2, the
            // strings '10' and '1' add one to cell [2, 1].
            for( var i = start_row + backward_chain_length; i < end_row - forward_chain_length; i++ )
            {
                var prev_range = input_data.GetRange( i - backward_chain_length, backward_chain_length );
                var cur_range = input_data.GetRange( i, forward_chain_length );

                var prev_str = new string( prev_range.ToArray() );
                var cur_str = new string( cur_range.ToArray() );

                var prev_index = Convert.ToInt32( prev_str, 2 );
                var cur_index = Convert.ToInt32( cur_str, 2 );

                t_matrix[ prev_index, cur_index ] ++;
            }
            return t_matrix;
        }
    }
}
