#!/bin/sh
cabwiz Dialpad_Maker_2.inf /cpu sa
