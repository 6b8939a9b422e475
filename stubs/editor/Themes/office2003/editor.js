// Stand-in for the editor skin's script: the office2003 skin adds no behaviour here.
