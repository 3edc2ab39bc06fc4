namespace fitness_tests { }
