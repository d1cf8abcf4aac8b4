/// <summary>
/// Turns an int into a char array of its decimal digits, optionally with a leading '-' or 'x' or a
/// trailing '%'. It writes into arrays allocated once and reused for each result length, so a later
/// call that produces the same length overwrites an earlier result. The constructor of the static
/// inst field fills those tables, and inst is declared after them so the arrays already exist when
/// it runs.
/// </summary>
public class GALBETIAExt {


	static readonly int[] sizeTable = new int[] { 9, 99, 999, 9999, 99999, 999999, 9999999, 99999999, 999999999, int.MaxValue };
	static readonly char[][] ccc = new char[sizeTable.Length + 5 ][] ;
	static readonly char[] num_char = new char[13];
	static readonly GALBETIAExt inst = new GALBETIAExt();
	

	public GALBETIAExt() {
		for ( int i = 0 ; i < ccc.Length ; i ++ ) {
			ccc[i] = new char[i+1] ;
		}

		num_char[0] = '0';
		num_char[1] = '1';
		num_char[2] = '2';
		num_char[3] = '3';
		num_char[4] = '4';
		num_char[5] = '5';
		num_char[6] = '6';
		num_char[7] = '7';
		num_char[8] = '8';
		num_char[9] = '9';
		num_char[10] = '-';
		num_char[11] = '%';
		num_char[12] = 'x';
	}

	public static char[] GetCharA_Num( int num ) {
		int v;
		int size = 0 ;
		for(;;) {
			// The digit count comes from the first table entry at or above num. For 1234 that
			// entry is 9999 at index 3, so v is 4 and ccc[3], of length 4, is filled right to
			// left.
			if ( num <= sizeTable[size] ) {
				v = size+1;
				break;
			}
			size ++ ;
		}

		char[] cs = ccc[ v - 1 ];
		for( int i= v-1; i>=0; i-- ){
			cs[i] = num_char[ num%10 ];
			num /= 10 ;
		}

		return cs;
	}
	//負号をつける
	public static char[] GetCharA_Num_OnMinus( int num ) {
		if ( num < 0 ) {
			num *= -1;
		} else {
			return GetCharA_Num( num );
		}
		int v;
		int size = 0 ;
		for(;;) {
			if ( num <= sizeTable[size] ) {
				v = size+1;
				break;
			}
			size ++ ;
		}

		char[] cs = ccc[ v - 1 + 1];
		cs[0] = num_char[10];
		for( int i= v-1; i>=0; i-- ){
			cs[i+1] = num_char[ num%10 ];
			num /= 10 ;
		}

		return cs;
	}
	//演算子つける
	public static char[] GetCharA_Num_OP( int num, bool x, bool Percent ) {
		int v;
		int size = 0 ;
		for(;;) {
			if ( num <= sizeTable[size] ) {
				v = size+1;
				break;
			}
			size ++ ;
		}
		int o = 0;
		if ( x )
			o ++;
		if ( Percent )
			o ++;
		// o adds one slot for each symbol, so 12 with both flags uses ccc[3], filled as x,1,2,%.
		char[] cs = ccc[ v - 1 +o ];
		int q = 0;
		if ( x ){
			cs[0] = num_char[12];
			q ++;
		}
		for( int i= v-1; i>=0; i-- ){
			cs[i+q] = num_char[ num%10 ];
			num /= 10 ;
		}
		
		if ( Percent )
			cs[cs.Length-1] = num_char[11];
			
		return cs;
	}

}
